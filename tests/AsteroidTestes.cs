/*
 * Checks how the level-two asteroid breaks into fragments and how those fragments behave. Each
 * test gets a fresh game from the constructor, since xUnit builds a new instance of the class for
 * every test. Quebrar captures what the asteroid passes to its enviarFragmentos callback after a
 * killing blow. The tests spawn from the level's asteroid and miniAsteroid prefabs and set public
 * override fields (forced type, physics, firing, lifeSpan). They then run frames through Cena and
 * read positions, colliders, shots and items from the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AsteroidTestes
{
    GM gm;
    Level2 fase;

    /// <summary>
    /// gm.level[1] is cast to Level2 to reach its asteroid and miniAsteroid prefabs; the cast
    /// throws InvalidCastException if that slot holds another type.
    /// </summary>
    public AsteroidTestes()
    {
        gm = Cena.Jogo();
        fase = (Level2)gm.level[1];
    }

    /// <summary>
    /// Returns null if nothing was sent within the 0.1 s run, and callers then fail as soon as they
    /// touch the array.
    /// </summary>
    InimigoAsteroidFragmento[] Quebrar(InimigoAsteroid asteroide)
    {
        InimigoAsteroidFragmento[] recebidos = null;
        asteroide.enviarFragmentos = f => recebidos = f;
        asteroide.receberDano(100);
        Cena.Rodar(0.1f);
        return recebidos;
    }

    [Fact]
    public void AsteroideSeParteEmFragmentosDoTipoForcadoComFisicaSoQuandoPedida()
    {
        InimigoAsteroid asteroide = Object.Instantiate(fase.asteroid, new Vector2(0, 5), Quaternion.identity);
        asteroide.forcarFragmentoTipo = 2;
        asteroide.fragmentosComFisica = true;
        // Runs 0.1 s, which is five frames at the 50 captured frames per second set by
        // Cena.Reiniciar, before the asteroid is hit.
        Cena.Rodar(0.1f);
        InimigoAsteroidFragmento[] fragmentos = Quebrar(asteroide);
        Assert.Equal(fase.asteroid.qtdFragmentos, fragmentos.Length);
        Assert.All(fragmentos, f => Assert.Equal(2, f.tipo));
        Assert.All(fragmentos, f => Assert.False(f.GetComponent<Collider2D>().isTrigger));

        // The second asteroid keeps the prefab's defaults, and its fragments must come out as
        // triggers.
        asteroide = Object.Instantiate(fase.asteroid, new Vector2(0, 5), Quaternion.identity);
        Cena.Rodar(0.1f);
        Assert.All(Quebrar(asteroide), f => Assert.True(f.GetComponent<Collider2D>().isTrigger));

        // Leaving the arena is not being destroyed: nothing breaks off.
        asteroide = Object.Instantiate(fase.asteroid, new Vector2(0, 25), Quaternion.identity);
        // It starts at y = 25 and moves up at 4 units per second, so it climbs 6 units during the
        // 1.5 s run without taking any damage.
        asteroide.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 4);
        bool enviou = false;
        asteroide.enviarFragmentos = f => enviou = true;
        Cena.Rodar(1.5f);
        // The == null checks here are how these tests see that an object has been removed from the
        // scene.
        Assert.True(asteroide == null);
        Assert.False(enviou);
    }

    [Fact]
    public void FragmentosDisparadosVaoNaDirecaoDaNave()
    {
        InimigoAsteroid asteroide = Object.Instantiate(fase.asteroid, new Vector2(15, 10), Quaternion.identity);
        asteroide.dispararFragmentos = true;
        Cena.Rodar(0.1f);
        foreach (InimigoAsteroidFragmento f in Quebrar(asteroide))
        {
            Vector2 paraNave = ((Vector2)(gm.Nave.transform.position - f.transform.position)).normalized;
            // Each fragment is measured from its own position after the run: a cosine above 0.95
            // means its velocity points within about 18 degrees of the ship.
            Assert.True(Vector2.Dot(f.GetComponent<Rigidbody2D>().velocity.normalized, paraNave) > 0.95f);
        }
    }

    [Fact]
    public void CadaTipoDeFragmentoDeixaOSeuItemEOTipoTresAtiraNaNave()
    {
        InimigoAsteroidFragmento[] fragmentos = new InimigoAsteroidFragmento[4];
        for (int tipo = 0; tipo < 4; tipo++)
        {
            // The fragments are spaced 3 units apart, so types 0 to 3 sit at x = -5, -2, 1 and 4.
            fragmentos[tipo] = Object.Instantiate(fase.miniAsteroid, new Vector2(tipo * 3 - 5, 5), Quaternion.identity);
            fragmentos[tipo].forcarTipo = tipo;
        }
        // The run lasts one full tiroCooldown of the prefab plus 0.1 s.
        Cena.Rodar(fase.miniAsteroid.tiroCooldown + 0.1f);
        // Null entries and shots from anything other than these four fragments are dropped, so
        // only the fragments' own shots are counted.
        TiroInimigo[] tiros = gm.ListaTirosInimigos.Where(t => t != null && fragmentos.Any(f => t.origem == f.gameObject)).ToArray();
        Assert.Single(tiros);
        Assert.Same(fragmentos[3].gameObject, tiros[0].origem);

        foreach (InimigoAsteroidFragmento f in fragmentos) f.receberDano(100);
        Cena.Rodar(0.1f);
        Item[] itens = Object.FindObjectsOfType<Item>();
        // After all four are hit for 100, exactly one item of tipo 1 and exactly one of tipo 2
        // must be found among every Item in the scene.
        Assert.Single(itens, i => i.tipo == 1);
        Assert.Single(itens, i => i.tipo == 2);
    }

    [Fact]
    public void FragmentoSomeNoFimDoLifeSpanSemDropNemContarComoDestruido()
    {
        InimigoAsteroidFragmento fragmento = Object.Instantiate(fase.miniAsteroid, new Vector2(0, 5), Quaternion.identity);
        fragmento.lifeSpan = 1;
        int destruidos = gm.inimigosDestruidos;
        // The two runs straddle the 1 s lifeSpan: 0.9 s falls short of it, and 1.7 s in total
        // passes it.
        Cena.Rodar(0.9f);
        Assert.True(fragmento != null);
        Cena.Rodar(0.8f);
        Assert.True(fragmento == null);
        Assert.Equal(destruidos, gm.inimigosDestruidos);
        Assert.Empty(Object.FindObjectsOfType<Item>());
    }
}
