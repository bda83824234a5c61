using UnityEngine;
using static Construtor;

/// <summary>
/// Registers a builder for each scene the scripts load, and sets the project's physics layers.
/// </summary>
public static class Cenas
{
    /// <summary>The player chose Challenges on the title screen.</summary>
    public static bool abrirDesafios;

    public static void Registrar()
    {
        CamadasDeFisica();
        Engine.RegisterScene("Game", CenaJogo.Construir);
        Engine.RegisterScene("LoadingScreen", () =>
        {
            GameObject g = Painel("LoadingScreen", null);
            Leitor leitor = g.AddComponent<Leitor>();
            LoadingScreen tela = g.AddComponent<LoadingScreen>();
            tela.texto = Texto("texto", g.transform);
            leitor.Ler(tela.texto, "loading screen");
        });
        Engine.RegisterScene("StressTest", CenaJogo.ConstruirStressTest);
        // The title screen is not among the scripts: its scene is an empty stage to arrive at, or,
        // when the player asked for the challenges, their menu.
        Engine.RegisterScene("Title", () =>
        {
            GameObject titulo = Obj("Title");
            if (!abrirDesafios) return;
            titulo.AddComponent<SFX>().SFXErro = Som("erro");
            Prefabs p = new Prefabs();
            Level[] fases = new Level[] { p.Fase1(), p.Fase2(), p.Fase3(), p.Fase4(), p.Fase5() };
            titulo.AddComponent<TelaTitulo>().challengeDataPrefab = MenuDesafios.Construir(p.Desafios(fases));
        });
    }

    /// <summary>
    /// The title screen's choices, as DATA carries them into the scene "Game".
    /// </summary>
    public static DATA Escolhas(int gameMode, int fase, int dificuldade, int tipoLoad, int levelUpMode, int challengeIndex = 0, bool godMode = false)
    {
        DATA data = new GameObject("DATA").AddComponent<DATA>();
        data.gameMode = gameMode;
        data.levelAtual = fase;
        data.dificuldade = dificuldade;
        data.tipoLoad = tipoLoad;
        data.levelUpMode = levelUpMode;
        data.challengeIndex = challengeIndex;
        data.godMode = godMode;
        return data;
    }
}
