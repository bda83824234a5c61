using System;
using System.IO;
using UnityEngine;

/// <summary>Runs the stand-in engine for the tests: a clean engine, its own save folder, fixed frames.</summary>
public static class Cena
{
    public static void Reiniciar()
    {
        Engine.Reset();
        string pasta = Path.Combine(Path.GetTempPath(), "jogo-testes", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", pasta);
        Time.captureFramerate = 50;
        UnityEngine.Random.InitState(1);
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
