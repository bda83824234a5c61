/// <summary>
/// Stage 4 and what it spawns: not built yet.
/// </summary>
public partial class Prefabs
{
    public Level Fase4()
    {
        return null;
    }
}
