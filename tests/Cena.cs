using System;
using System.IO;
using UnityEngine;

/// <summary>Runs the stand-in engine for the tests: a clean engine, its own save folder, fixed frames.</summary>
public static class Cena
{
    public static string Pasta => Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");

    public static void Reiniciar(bool novaPasta = true)
    {
        Engine.Reset();
        string pasta = Path.Combine(Path.GetTempPath(), "jogo-testes", Guid.NewGuid().ToString("N"));
        if (novaPasta) Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", pasta);
        Time.captureFramerate = 50;
        UnityEngine.Random.InitState(1);
        Leitor.saida = s => { };
    }

    /// <summary>
    /// The scene "Game" started as the title screen would start it (tutorial already seen), run
    /// until GM has set the stage up.
    /// </summary>
    public static GM Jogo(int gameMode = 0, int fase = 0, int dificuldade = 1, int tipoLoad = 0, int levelUpMode = 0, int challengeIndex = 0, bool godMode = true, float dano = 0, bool novaPasta = true)
    {
        Reiniciar(novaPasta);
        Cenas.Registrar();
        PlayerPrefs.SetInt("tutorialJaVisto", 1);
        Cenas.Escolhas(gameMode, fase, dificuldade, tipoLoad, levelUpMode, challengeIndex, godMode);
        if (dano > 0) new GameObject("Jogador").AddComponent<Jogador>().dano = dano;
        Engine.LoadScene("Game");
        RodarAte(() => VFX.instance != null && VFX.instance.titulo != null && GM.instance.Nave.controleAtivado == false && Time.frameCount > 2, 5);
        return GM.instance;
    }

    public static void Rodar(float segundos)
    {
        float fim = Time.unscaledTime + segundos;
        while (Time.unscaledTime < fim - 1e-4f) Engine.RunFrame();
    }

    public static bool RodarAte(Func<bool> condicao, float maxSegundos)
    {
        float fim = Time.unscaledTime + maxSegundos;
        while (!condicao())
        {
            if (Time.unscaledTime >= fim) return false;
            Engine.RunFrame();
        }
        return true;
    }
}
