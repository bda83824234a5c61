/*
 * linguaEN must give each weapon type as many names as descriptions, and, for each type with
 * upgrade descriptions, one five-entry array per weapon.
 */
using Xunit;

public class LinguaTestes
{
    [Fact]
    public void NomesEDescricoesDasArmasTemOMesmoFormatoECadaItemTemCincoUpgrades()
    {
        var lingua = new linguaEN();
        lingua.iniciarVariaveis();

        Assert.Equal(lingua.nomeArmas.Length, lingua.descricaoArmas.Length);
        for (int i = 0; i < lingua.nomeArmas.Length; i++)
            Assert.Equal(lingua.nomeArmas[i].Length, lingua.descricaoArmas[i].Length);

        for (int tipo = 0; tipo < lingua.descricaoUpgrades.Length; tipo++)
        {
            Assert.Equal(lingua.nomeArmas[tipo].Length, lingua.descricaoUpgrades[tipo].Length);
            foreach (var item in lingua.descricaoUpgrades[tipo])
                Assert.Equal(5, item.Length);
        }
    }
}
