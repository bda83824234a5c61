using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start's screen: nothing is drawn, so this prints the texts that appear (once each settles,
/// since some are typed out) with a label saying where they are on screen.
/// </summary>
public class Leitor : MonoBehaviour
{
    public string prefixo;
    public List<Text> textos = new List<Text>();
    public List<string> rotulos = new List<string>();

    public static Action<string> saida = Console.WriteLine;

    Dictionary<Text, string> mostrado = new Dictionary<Text, string>();
    Dictionary<Text, string> anterior = new Dictionary<Text, string>();
    float proximaLeitura;

    public void Ler(Text texto, string rotulo)
    {
        textos.Add(texto);
        rotulos.Add(rotulo);
    }

    void Start()
    {
        if (textos.Count == 0 && GetComponent<Text>() != null) Ler(GetComponent<Text>(), prefixo);
    }

    void LateUpdate()
    {
        if (Time.unscaledTime < proximaLeitura) return;
        proximaLeitura = Time.unscaledTime + 0.25f;
        for (int i = 0; i < textos.Count; i++)
        {
            Text t = textos[i];
            if (t == null || !t.gameObject.activeInHierarchy || string.IsNullOrEmpty(t.text)) continue;
            anterior.TryGetValue(t, out string antes);
            anterior[t] = t.text;
            if (antes != t.text) continue;
            mostrado.TryGetValue(t, out string ja);
            if (ja == t.text) continue;
            mostrado[t] = t.text;
            saida(string.Format("[{0,7:0.0}s] {1}: {2}", Time.time, rotulos[i], t.text));
        }
    }
}
