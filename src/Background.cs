using UnityEngine;

/// <summary>
/// A stage's background: three images stacked on top of each other scroll down, and the one that
/// leaves at the bottom goes back on top.
/// </summary>
public class Background : MonoBehaviour
{
    public GameObject imagem1;
    public GameObject imagem2;
    public GameObject imagem3;
    public float velocidade = 2;
    public float altura = 40;

    void Update()
    {
        GameObject[] imagens = new GameObject[] { imagem1, imagem2, imagem3 };
        for (int i = 0; i < imagens.Length; i++)
        {
            Transform t = imagens[i].transform;
            t.position += new Vector3(0, -velocidade * Time.deltaTime, 0);
            if (t.position.y < -altura) t.position += new Vector3(0, altura * imagens.Length, 0);
        }
    }
}
