/*
 * Tests SFX on its own GameObject after one frame, reading channels by their index in
 * GetComponents<AudioSource>() once the component has added them.
 */
using UnityEngine;
using Xunit;

public class SFXTestes
{
    SFX sfx;
    AudioSource[] fontes;

    public SFXTestes()
    {
        Cena.Reiniciar();
        var g = new GameObject("SFX");
        sfx = g.AddComponent<SFX>();
        Engine.RunFrame();
        fontes = g.GetComponents<AudioSource>();
    }

    // SFX adds 5 loop channels, 10 normal ones, 50 high-priority ones and the music, in that order.
    AudioSource Canal(int tipo) => fontes[5 + tipo];
    /// <summary>
    /// 5 + 10 + 50 puts the music at index 65.
    /// </summary>
    AudioSource Musica => fontes[65];

    [Fact]
    public void SomForcadoNumCanalOcupadoParaOAnteriorETocaDoComeco()
    {
        var longo = new AudioClip("longo", 5);
        var curto = new AudioClip("curto", 1);
        // The arguments are clip, pitch, volume and channel. The short clip replaces the long one
        // on channel 3, restarts at 0 and stops after its 1 unit.
        sfx.tocarSFX(longo, 1, 1, 3);
        Cena.Rodar(1);
        sfx.tocarSFX(curto, 1, 0.5f, 3);
        Assert.Same(curto, Canal(3).clip);
        Assert.Equal(0, Canal(3).time, 2);
        Assert.Equal(0.5f, Canal(3).volume);
        Cena.Rodar(1.1f);
        Assert.False(Canal(3).isPlaying);
    }

    [Fact]
    public void PitchNegativoComecaUmCentesimoAntesDoFim()
    {
        var som = new AudioClip("som", 2);
        // A 2-unit clip with negative pitch starts at 2 minus 0.01, which is 1.99. Index 15 is the
        // first high-priority channel.
        sfx.tocarSFX(som, -1, 1, 0);
        Assert.Equal(1.99f, Canal(0).time, 3);
        sfx.tocarSFXAltaPrioridade(som, -0.5f);
        Assert.Equal(1.99f, fontes[15].time, 3);
        Assert.True(fontes[15].isPlaying);
    }

    [Fact]
    public void MusicaTrocaDepoisDoFadeEParaComClipNulo()
    {
        var a = new AudioClip("a", 60);
        var b = new AudioClip("b", 60);
        sfx.tocarMusica(a, 0.8f, 3, 5);
        Assert.Same(a, Musica.clip);
        Assert.Equal(0.8f, Musica.volume, 3);
        Assert.Equal(5, Musica.time, 1);

        // The new clip replaces a only after the 2-unit fade, during which the volume lies between
        // 0 and 0.8. A null clip stops the music once its fade ends.
        sfx.tocarMusica(b, 0.5f, 2);
        Cena.Rodar(1);
        Assert.Same(a, Musica.clip);
        Assert.InRange(Musica.volume, 0.01f, 0.79f);
        Cena.Rodar(1.1f);
        Assert.Same(b, Musica.clip);
        Assert.Equal(0.5f, Musica.volume, 3);
        Assert.True(Musica.isPlaying);

        sfx.tocarMusica(null, 1, 1);
        Cena.Rodar(1.1f);
        Assert.False(Musica.isPlaying);
    }
}
