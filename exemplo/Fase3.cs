/// <summary>
/// Stage 3 and what it spawns: not built yet.
/// </summary>
public partial class Prefabs
{
    public Level Fase3()
    {
        return null;
    }
}
