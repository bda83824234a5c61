/*
 * Builds the stage 3 level prefab and the alien bosses it spawns. Fase3 sets music and background
 * and makes the three alien sizes. It then passes shared instances into the helpers: the small
 * alien goes to the mother's egg, the cell and the serpent, and one splash and one acid shot go to
 * both fish. Each helper starts from Inimigo or Prefab, adds children with Obj, sets fields and
 * returns the component. Anything passed in must therefore already be built.
 */
using UnityEngine;
using static Construtor;

/// <summary>
/// Stage 3 and what it spawns.
/// </summary>
public partial class Prefabs
{
    public Level3 Fase3()
    {
        GameObject g = Prefab("Level3");
        Level3 level = g.AddComponent<Level3>();
        level.musica = Som("musicaFase3", 120);
        level.backgroundPrefab = Fundo("Fundo3");

        // The sizes chain through filhote: the large alien holds the medium one, and the medium
        // holds the small one. Each size is built before the one that holds it.
        level.alienPequeno = Alien<InimigoAlienPequeno>("InimigoAlienPequeno", 0.5f);
        level.alienMedio = Alien<InimigoAlienMedio>("InimigoAlienMedio", 1);
        level.alienMedio.filhote = level.alienPequeno;
        level.alienGrande = Alien<InimigoAlienGrande>("InimigoAlienGrande", 1.5f);
        level.alienGrande.filhote = level.alienMedio;

        level.blob = Inimigo<ObstaculoBlob>("ObstaculoBlob", 1.5f, CamadaObstaculo);
        // Mae receives the same small alien prefab, which the egg stores as its alien.
        level.alienMother = Mae(level.alienPequeno);

        // One splash prefab is shared, so the small fish and the giant fish point to the same
        // object.
        GameObject splash = Prefab("NebulaSplash");
        splash.AddComponent<ParticleSystem>();
        level.tiroAcido = TiroAcido();
        level.peixe = Inimigo<InimigoAlienPeixe>("InimigoAlienPeixe", 0.6f);
        level.peixe.GetComponent<Rigidbody2D>().gravityScale = 1;
        Desenho(Obj("sprite", level.peixe.transform), "peixe");
        level.peixe.nebulaSplash = splash;
        level.peixe.morteSom = Som("peixeMorte");
        level.peixeGigante = PeixeGigante(level.peixe, splash, level.tiroAcido);

        level.celula = Celula(level.alienPequeno);
        level.serpente = Serpente(level.alienPequeno, level.celula);
        return level;
    }

    /// <summary>
    /// Makes an enemy through Inimigo and caches its SpriteRenderer; GetComponent gives null if the
    /// object has none. The constraint admits the small alien and any type derived from it, which
    /// includes the medium and large ones.
    /// </summary>
    T Alien<T>(string nome, float raio) where T : InimigoAlienPequeno
    {
        T alien = Inimigo<T>(nome, raio);
        alien.sprite = alien.GetComponent<SpriteRenderer>();
        return alien;
    }

    /// <summary>
    /// The acid missile is built on CamadaTiroInimigo with Desenho "acido", Corpo with true and a
    /// Circulo of 0.4. Fase3 hands this single prefab to the giant fish.
    /// </summary>
    TiroInimigoMissilAcido TiroAcido()
    {
        GameObject g = Prefab("TiroInimigoMissilAcido", CamadaTiroInimigo);
        Desenho(g, "acido");
        Corpo(g, true);
        Circulo(g, 0.4f);
        return g.AddComponent<TiroInimigoMissilAcido>();
    }

    /// <summary>
    /// The mother with her two arms and her head as children; the egg that the arms lay.
    /// </summary>
    InimigoAlienMother Mae(InimigoAlienPequeno alien)
    {
        InimigoAlienMother mae = Inimigo<InimigoAlienMother>("InimigoAlienMother", 3);

        // Both arms share this one egg prefab. It is switched off here, so any copy made from it
        // with Instantiate also starts inactive.
        InimigoAlienMotherEgg ovo = Inimigo<InimigoAlienMotherEgg>("InimigoAlienMotherEgg", 0.8f);
        ovo.alien = alien;
        ovo.VFXMorte = Prefab("OvoVFXMorte").AddComponent<ParticleSystem>();
        ovo.MARCADOR = Obj("MARCADOR", ovo.transform).transform;
        ovo.gameObject.SetActive(false);

        mae.bracoEsquerdo = Braco(mae, ovo, true);
        mae.bracoDireito = Braco(mae, ovo, false);

        // The head sits at the mother's origin, and its two presa children sit at x -0.6 and 0.6,
        // one unit below it.
        GameObject g = Obj("Cabeca", mae.transform, new Vector3(0, 0, 0), CamadaInimigo);
        Desenho(g, "cabeca");
        Circulo(g, 1.5f);
        mae.cabeca = g.AddComponent<InimigoAlienMotherCabeca>();
        mae.cabeca.mother = mae;
        mae.cabeca.ExplosaoMorte = explosao.gameObject;
        mae.cabeca.VFXspawn = g.AddComponent<_2dxFX_BurnFX>();
        mae.cabeca.presaL = Obj("presaL", g.transform, new Vector3(-0.6f, -1, 0));
        Desenho(mae.cabeca.presaL, "presa");
        mae.cabeca.presaR = Obj("presaR", g.transform, new Vector3(0.6f, -1, 0));
        Desenho(mae.cabeca.presaR, "presa");
        return mae;
    }

    InimigoAlienMotherBraco Braco(InimigoAlienMother mae, InimigoAlienMotherEgg ovo, bool esquerdo)
    {
        // The flag picks name and side: true gives BracoEsquerdo at (-5, -1), false gives
        // BracoDireito at (5, -1), both relative to the mother.
        GameObject g = Obj(esquerdo ? "BracoEsquerdo" : "BracoDireito", mae.transform, new Vector3(esquerdo ? -5 : 5, -1, 0), CamadaInimigo);
        Desenho(g, "braco");
        Circulo(g, 1.5f);
        InimigoAlienMotherBraco braco = g.AddComponent<InimigoAlienMotherBraco>();
        braco.mother = mae;
        braco.ladoEsquerdo = esquerdo;
        braco.eggPrefab = ovo;
        braco.ExplosaoMorte = explosao.gameObject;
        braco.manchas = Desenho(Obj("manchas", g.transform), "manchas");
        // manchas starts switched off, while brasa and aparecendo are Particulas children of the
        // arm.
        braco.manchas.gameObject.SetActive(false);
        braco.brasa = Particulas("brasa", g.transform);
        braco.aparecendo = Particulas("aparecendo", g.transform);
        braco.grito = Som("grito", 2);
        braco.VFXspawn = g.AddComponent<_2dxFX_BurnFX>();
        return braco;
    }

    InimigoAlienPeixeGigante PeixeGigante(InimigoAlienPeixe peixe, GameObject splash, TiroInimigoMissilAcido tiroAcido)
    {
        InimigoAlienPeixeGigante gigante = Inimigo<InimigoAlienPeixeGigante>("InimigoAlienPeixeGigante", 3);
        // Light gravity: a leap of 7.5 across and 4 up lands back at its height after the 7.6 s
        // flight.
        gigante.GetComponent<Rigidbody2D>().gravityScale = 0.1f;
        Desenho(Obj("sprite", gigante.transform), "peixeGigante");
        gigante.nebulaSplash = splash;
        gigante.bloodSpill = Prefab("BloodSpill");
        gigante.bloodSpill.AddComponent<ParticleSystem>();
        // The giant keeps the small fish's GameObject and the shared acid shot. Its wing points
        // asaL and asaR sit 2 units to either side.
        gigante.peixe = peixe.gameObject;
        gigante.superEmitter = Emissor(gigante.transform);
        gigante.asaL = Obj("asaL", gigante.transform, new Vector3(-2, 0, 0)).transform;
        gigante.asaR = Obj("asaR", gigante.transform, new Vector3(2, 0, 0)).transform;
        gigante.somAparecer = Som("peixeGiganteAparecer", 2);
        gigante.somMorrer = Som("peixeGiganteMorrer", 2);
        gigante.tiroAcido = tiroAcido;
        return gigante;
    }

    InimigoBossCelula Celula(InimigoAlienPequeno alien)
    {
        InimigoBossCelula celula = Inimigo<InimigoBossCelula>("InimigoBossCelula", 2.5f);
        celula.vida = 300;
        // The ring gets its own Corpo; the nucleo child only gets Desenho.
        GameObject aro = Obj("aro", celula.transform);
        celula.spriteAro = Desenho(aro, "aro");
        Corpo(aro);
        celula.spriteNucleo = Desenho(Obj("nucleo", celula.transform), "nucleo");
        // BolaBrilhante is a separate, hidden prefab carrying its own shockwave Particulas, apart
        // from the cell's shockwave child below.
        celula.bolaBrilhante = Prefab("BolaBrilhante");
        Desenho(celula.bolaBrilhante, "bolaBrilhante");
        Particulas("shockwave", celula.bolaBrilhante.transform);
        celula.bolaBrilhante.SetActive(false);
        celula.alien = alien.gameObject;
        celula.marcador = Obj("marcador", celula.transform, new Vector3(0, 1.5f, 0));
        celula.shockwave = Particulas("shockwave", celula.transform);
        return celula;
    }

    /// <summary>
    /// The serpent: its phases set its life themselves, and its death is its last phase.
    /// </summary>
    InimigoBossSerpente Serpente(InimigoAlienPequeno alien, InimigoBossCelula celula)
    {
        InimigoBossSerpente serpente = Inimigo<InimigoBossSerpente>("InimigoBossSerpente", 1.5f);
        serpente.vida = 200;
        serpente.morrerAoAcabarVida = false;
        serpente.velocidade = 6;

        // The segment prefab caches its SpriteRenderer, is switched off and is kept in
        // troncoPrefab. The serpent also holds the cell built before it.
        InimigoSerpente tronco = Inimigo<InimigoSerpente>("InimigoSerpente", 0.7f);
        tronco.sprite = tronco.GetComponent<SpriteRenderer>();
        tronco.gameObject.SetActive(false);
        serpente.troncoPrefab = tronco;

        serpente.bossCelula = celula;
        serpente.superEmitter = Emissor(serpente.transform).GetComponent<SuperEmitter>();
        // tiro is the shared generic enemy shot, and alienCuspido is the small alien prefab's
        // GameObject.
        serpente.tiro = tiroInimigoGenerico.gameObject;
        serpente.alienCuspido = alien.gameObject;
        serpente.olhoL = Obj("olhoL", serpente.transform, new Vector3(-0.5f, 0.5f, 0));
        serpente.olhoR = Obj("olhoR", serpente.transform, new Vector3(0.5f, 0.5f, 0));
        serpente.bloodShower = Prefab("BloodShower").AddComponent<ParticleSystem>();
        serpente.bloodSpill = Prefab("BloodSpillSerpente").AddComponent<ParticleSystem>();
        serpente.shockWave = onda;
        serpente.materialTrail = new Material("trail");
        return serpente;
    }
}
