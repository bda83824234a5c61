/// <summary>
/// Stage 5 and what it spawns: not built yet.
/// </summary>
public partial class Prefabs
{
    public Level Fase5()
    {
        return null;
    }
}
