/*
 * Fase1 builds the Level1 prefab and every enemy prefab it holds, using the Inimigo and Emissor
 * helpers and shared Prefabs fields such as onda, missil, explosao and shield. Bomba and LaserWall
 * build the enemies that carry extra parts: the bomb with its barrier and mine explosion, and the
 * laser wall with its laser and twin. Fundo makes a background of three image children stacked 40
 * units apart, which stage 1 and the void challenge both use. Desafios later reads the spinner,
 * mini, cannon, laser wall, boss and core from the returned Level1.
 */
using UnityEngine;
using static Construtor;

/// <summary>
/// Stage 1 and what it spawns.
/// </summary>
public partial class Prefabs
{
    public Level1 Fase1()
    {
        GameObject g = Prefab("Level1");
        Level1 level = g.AddComponent<Level1>();
        level.musica = Som("musicaFase1", 120);
        // The background is built fresh by Fundo for this stage.
        level.backgroundPrefab = Fundo("Fundo1");

        level.inimigoMini = Inimigo<InimigoTerranMini>("InimigoTerranMini", 0.8f);
        level.inimigoMini.superEmitter = Emissor(level.inimigoMini.transform);

        level.inimigoSpinner = Inimigo<InimigoTerranSpinner>("InimigoTerranSpinner", 1.5f);
        level.inimigoSpinner.superEmitter = Emissor(level.inimigoSpinner.transform);
        level.inimigoSpinner.spawnWave = Particulas("spawnWave", level.inimigoSpinner.transform).gameObject;
        level.inimigoSpinner.spriteComportamento1 = Arte("spinner1");
        level.inimigoSpinner.Marcadores = new GameObject[3];
        // Three markers sit 1.5 units from the centre at 120° steps, each rotated to match. For
        // example, i = 1 gives (-1.30, -0.75) and i = 2 gives (1.30, -0.75).
        for (int i = 0; i < 3; i++)
        {
            level.inimigoSpinner.Marcadores[i] = Obj("Marcador" + i, level.inimigoSpinner.transform, Quaternion.Euler(0, 0, i * 120) * new Vector3(0, 1.5f, 0));
            level.inimigoSpinner.Marcadores[i].transform.localRotation = Quaternion.Euler(0, 0, i * 120);
        }

        level.inimigoSpinnerCannon = Inimigo<InimigoTerranCannon>("InimigoTerranCannon", 2);
        level.inimigoSpinnerCannon.superEmitter = Emissor(level.inimigoSpinnerCannon.transform);
        // "SpinnerCannon" is an empty child of the cannon prefab.
        Obj("SpinnerCannon", level.inimigoSpinnerCannon.transform);

        level.inimigoBomb = Bomba();
        level.laserWall = LaserWall();

        // The big crystal is on the obstacle layer, which the UI layer ignores.
        level.bigCrystal = Inimigo<ObstaculoBigCrystal>("BigCrystal", 3, CamadaObstaculo);

        level.boss1 = Inimigo<Boss1>("Boss1", 4);
        level.boss1.superEmitter = Emissor(level.boss1.transform).GetComponent<SuperEmitter>();
        // The boss has 300 life and a one-value vidaComportamentos, while its separate core prefab
        // below has 100.
        level.boss1.vida = 300;
        Desenho(Obj("Boss1Core", level.boss1.transform), "boss1Core");
        level.boss1.vidaComportamentos = new float[] { 50 };
        level.core = Inimigo<Boss1CoreInimigo>("Boss1Core", 1.5f);
        level.core.superEmitter = Emissor(level.core.transform).GetComponent<SuperEmitter>();
        level.core.vida = 100;

        GameObject plataforma = Prefab("BGPlataforma");
        Desenho(plataforma, "plataforma");
        level.bgPlataforma = plataforma.AddComponent<BGPlataforma>();
        level.bgPlataforma.SFXLancamento = Som("lancamento");
        return level;
    }

    public Background Fundo(string nome)
    {
        GameObject g = Prefab(nome);
        Background fundo = g.AddComponent<Background>();
        // The three images sit at local y = 0, 40 and 80.
        fundo.imagem1 = Obj("imagem1", g.transform, new Vector3(0, 0, 0));
        fundo.imagem2 = Obj("imagem2", g.transform, new Vector3(0, 40, 0));
        fundo.imagem3 = Obj("imagem3", g.transform, new Vector3(0, 80, 0));
        return fundo;
    }

    InimigoTerranBomb Bomba()
    {
        InimigoTerranBomb bomba = Inimigo<InimigoTerranBomb>("InimigoTerranBomb", 1.2f);
        Emissor(bomba.transform);
        bomba.sprites = Artes("bomba", 5);
        bomba.FXvoidPuxando = Prefab("FXvoidPuxando");
        bomba.FXvoidPuxando.AddComponent<ParticleSystem>();
        bomba.explosaoMina = Prefab("ExplosaoMina");
        bomba.explosaoMina.AddComponent<ParticleSystem>();
        // The mine explosion gets a non-kinematic body with no gravity.
        Corpo(bomba.explosaoMina);
        bomba.impactWave = onda;
        bomba.missil = missil;

        ObstaculoBarreira barreira = Inimigo<ObstaculoBarreira>("ObstaculoBarreira", 0, CamadaObstaculo);
        // The barrier is on the obstacle layer with a 40×1 trigger box.
        Caixa(barreira.gameObject, new Vector2(40, 1));
        barreira.barreiraExplosao = explosao;
        barreira.SFXspawn = Som("barreira");
        barreira.VFXSpawn = barreira.gameObject.AddComponent<_2dxFX_NewTeleportation2>();
        bomba.barreira = barreira;
        return bomba;
    }

    InimigoTerranLaserWall LaserWall()
    {
        InimigoTerranLaserWall parede = Inimigo<InimigoTerranLaserWall>("InimigoTerranLaserWall", 1.5f);
        parede.superEmitter = Emissor(parede.transform);

        // The laser is on the enemy-shot layer, which ignores enemies, other enemy shots, the
        // ship's shots and the UI layer.
        GameObject laser = Prefab("Laser", CamadaTiroInimigo);
        Desenho(laser, "laser");
        Corpo(laser, true);
        // The offset of 20.5 on a 41-wide box makes the collider span x from 0 to 41 from the
        // laser's origin, so it reaches out to one side only.
        BoxCollider2D raio = Caixa(laser, new Vector2(41, 0.6f));
        raio.offset = new Vector2(20.5f, 0);
        laser.AddComponent<AudioSource>();
        InimigoTerranLaserWallBullet bala = laser.AddComponent<InimigoTerranLaserWallBullet>();
        bala.particlesDisparador1 = Particulas("disparador1", laser.transform).gameObject;
        bala.particlesDisparador2 = Particulas("disparador2", laser.transform).gameObject;
        bala.particlesBurn = Particulas("burn", laser.transform).gameObject;
        parede.laserPrefab = laser;

        InimigoTerranLaserWall2 gemeo = Inimigo<InimigoTerranLaserWall2>("InimigoTerranLaserWall2", 1.5f);
        // The twin is kept as an inactive prefab object, stored in gemeoPrefab.
        gemeo.gameObject.SetActive(false);
        parede.gemeoPrefab = gemeo.gameObject;
        parede.shield = shield.gameObject;
        return parede;
    }
}
