/// <summary>
/// The drone mount: the ship keeps one and launches the chosen drone through it.
/// </summary>
public class HabilidadeAux : Habilidade
{
}
