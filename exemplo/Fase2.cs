/// <summary>
/// Stage 2 and what it spawns: not built yet.
/// </summary>
public partial class Prefabs
{
    public Level Fase2()
    {
        return null;
    }
}
