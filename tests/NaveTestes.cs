/*
 * Checks damage to the ship outside god mode, with the ship at (0, -10): a real enemy shot, the
 * invincibility after a hit, god mode, and a death that, with naoReiniciarGameAoMorrer set, calls
 * callbackMorrer and keeps the same GM and normal time.
 */
using UnityEngine;
using Xunit;

public class NaveTestes
{
    GM gm;
    Nave nave;

    public NaveTestes()
    {
        gm = Cena.Jogo(godMode: false);
        Cena.RodarAte(() => GM.instance.levelAtual != null, 10);
        nave = gm.Nave;
        nave.transform.position = new Vector3(0, -10, 0);
    }

    [Fact]
    public void TiroInimigoAtingeANaveEDepoisElaFicaInvencivel()
    {
        float vida = nave.life;
        TiroInimigoGenerico tiro = HyperEmitter.instance.dispararTiroInimigo(0, 180, 10, new Vector3(0, -5, 0));
        Cena.Rodar(1);
        Assert.Equal(vida - 1, nave.life);
        Assert.True(tiro == null);

        // Right after the shot the ship ignores damage. 1.1 units later it takes damage again,
        // until god mode blocks it.
        nave.receberDano(1);
        Assert.Equal(vida - 1, nave.life);
        Cena.Rodar(1.1f);
        nave.receberDano(1);
        Assert.Equal(vida - 2, nave.life);

        gm.godMode = true;
        Cena.Rodar(1.1f);
        nave.receberDano(1);
        Assert.Equal(vida - 2, nave.life);
    }

    [Fact]
    public void MorteChamaOCallbackENaoReiniciaQuandoODesafioPede()
    {
        bool chamou = false;
        nave.callbackMorrer = () => chamou = true;
        gm.naoReiniciarGameAoMorrer = true;
        nave.receberDano(100);
        Assert.True(chamou);
        Assert.True(nave.morto);
        Cena.Rodar(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Same(gm, GM.instance);
    }
}
