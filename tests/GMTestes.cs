/*
 * On difficulty 0 income counts one and a half times, so 3000 arrives as 4500 and 100 with false
 * adds 150, while spending -500 is taken as it is.
 */
using Xunit;

public class GMTestes
{
    [Fact]
    public void NoFacilODinheiroGanhoValeUmaVezEMeiaEOGastoNao()
    {
        GM gm = Cena.Jogo(dificuldade: 0);
        Assert.True(Cena.RodarAte(() => GM.instance.dinheiro > 0, 5));
        Assert.Equal(4500, gm.dinheiro);
        gm.ganharDinheiro(-500);
        Assert.Equal(4000, gm.dinheiro);
        Assert.Equal(4000, gm.dinheiroTotal);
        gm.ganharDinheiro(100, false);
        Assert.Equal(4150, gm.dinheiro);
    }
}
