/*
 * Builds the stage 5 level prefab. Fase5 sets music and background and adds BGMotherBase, with its
 * laterais Desenho child, to the background. It borrows three Terran enemy prefabs from a full
 * Fase1 build, then fills the other fields through one helper per enemy. The helpers reuse shared
 * prefabs such as onda, shield and tiroInimigoGenerico. The satellite is built before the
 * destroyer that holds it. Several bosses switch off sub-objects at build time: lights, broken
 * pieces and the DOSBlackHole particles.
 */
using UnityEngine;
using static Construtor;

/// <summary>
/// Stage 5 and what it spawns.
/// </summary>
public partial class Prefabs
{
    public Level5 Fase5()
    {
        GameObject g = Prefab("Level5");
        Level5 level = g.AddComponent<Level5>();
        level.musica = Som("musicaFase5", 120);
        level.backgroundPrefab = Fundo("Fundo5");
        BGMotherBase bg = level.backgroundPrefab.gameObject.AddComponent<BGMotherBase>();
        bg.laterais = Obj("Laterais", bg.transform);
        Desenho(bg.laterais, "laterais");

        // The Terran enemies that stage 1 also sends are its prefabs.
        Level1 fase1 = Fase1();
        // Fase1 runs in full and makes its own Level1 object; only inimigoMini, inimigoSpinner and
        // inimigoBomb are read from it.
        level.mini = fase1.inimigoMini;
        level.spinner = fase1.inimigoSpinner;
        level.bomb = fase1.inimigoBomb;

        level.turret = Turret();
        // The bloco is made with 0 passed to Inimigo and is then given an 8 by 3 Caixa.
        level.bloco = Inimigo<ObstaculoTerranBloco>("ObstaculoTerranBloco", 0, CamadaObstaculo);
        Caixa(level.bloco.gameObject, new Vector2(8, 3));
        level.hive = Inimigo<ObstaculoTerranHive>("ObstaculoTerranHive", 1.5f, CamadaObstaculo);
        level.shielder = Shielder();
        level.satelite = Satelite();
        // Satelite is built first because Destroyer stores it.
        level.destroyer = Destroyer(level.satelite);
        level.armor = Inimigo<InimigoTerraArmor>("InimigoTerraArmor", 1.5f);
        level.DOSContainer = DOSContainer();
        level.darkOldSun = DarkOldSun();
        return level;
    }

    InimigoTerranTurret Turret()
    {
        InimigoTerranTurret turret = Inimigo<InimigoTerranTurret>("InimigoTerranTurret", 1.5f);
        turret.turretL = Obj("TurretL", turret.transform, new Vector3(-0.6f, 2.2f, 0));
        Desenho(turret.turretL, "turretL");
        turret.turretR = Obj("TurretR", turret.transform, new Vector3(0.6f, 2.2f, 0));
        Desenho(turret.turretR, "turretR");
        // Three waypoints sit 3 above the turret, in the order right, left, centre (x 0.6, -0.6,
        // 0). Each is 0.8 above the turret children at y 2.2.
        turret.waypoints = new Transform[]
        {
            Obj("Waypoint0", turret.transform, new Vector3(0.6f, 3, 0)).transform,
            Obj("Waypoint1", turret.transform, new Vector3(-0.6f, 3, 0)).transform,
            Obj("Waypoint2", turret.transform, new Vector3(0, 3, 0)).transform,
        };
        turret.impactWave = onda;
        turret.SFXdisparoGrande = Som("disparoGrande");

        // The turret builds its own prefab named InimigoBulletGigante, separate from the one in
        // Fase4. It uses Desenho "bulletGigante", a Circulo of 0.8 and Som "impacto".
        GameObject bala = Prefab("InimigoBulletGigante", CamadaTiroInimigo);
        Desenho(bala, "bulletGigante");
        Corpo(bala, true);
        Circulo(bala, 0.8f);
        turret.bulletGigante = bala.AddComponent<InimigoBulletGigante>();
        turret.bulletGigante.somImpacto = Som("impacto");
        return turret;
    }

    InimigoTerranShielder Shielder()
    {
        InimigoTerranShielder shielder = Inimigo<InimigoTerranShielder>("InimigoTerranShielder", 1.5f);
        shielder.shield = shield;
        // The timer is a _2dxFX_EnergyBar on a child. The wave is a separate prefab with a
        // ParticleSystem.
        shielder.timer = Obj("Timer", shielder.transform).AddComponent<_2dxFX_EnergyBar>();
        shielder.wave = Prefab("Wave").AddComponent<ParticleSystem>();
        return shielder;
    }

    InimigoTerranSatelite Satelite()
    {
        InimigoTerranSatelite satelite = Inimigo<InimigoTerranSatelite>("InimigoTerranSatelite", 1.2f);
        satelite.abaL = Obj("AbaL", satelite.transform, new Vector3(-1, 0, 0));
        satelite.abaR = Obj("AbaR", satelite.transform, new Vector3(1, 0, 0));
        satelite.corpo = Obj("Corpo", satelite.transform);
        // Each of the three parts uses its own object name as its Desenho key and gets its own
        // _2dxFX_AL_ColorChange.
        foreach (GameObject parte in new GameObject[] { satelite.abaL, satelite.abaR, satelite.corpo })
        {
            Desenho(parte, parte.name);
            parte.AddComponent<_2dxFX_AL_ColorChange>();
        }
        satelite.canhao = Obj("Canhao", satelite.transform, new Vector3(0, 1, 0));
        Desenho(satelite.canhao, "canhao");
        satelite.tiro = tiroInimigoGenerico;
        satelite.charge = Particulas("Charge", satelite.transform);
        satelite.shockwave = onda;
        satelite.SFXdisparoLaser = Som("disparoLaser");

        // The beam lies along its own x axis; the satellite turns it to face where it looks.
        GameObject raio = Prefab("RaioSatelite", CamadaInimigo);
        Desenho(raio, "raio");
        // The Caixa is 41 by 0.6 with its offset moved 20.5 along x. The beam runs from x 0 to x
        // 41 and from y -0.3 to 0.3, starting at this prefab's origin.
        Caixa(raio, new Vector2(41, 0.6f)).offset = new Vector2(20.5f, 0);
        satelite.raio = raio.AddComponent<InimigoRaio>();
        return satelite;
    }

    InimigoTerranDestroyer Destroyer(InimigoTerranSatelite satelite)
    {
        InimigoTerranDestroyer destroyer = Inimigo<InimigoTerranDestroyer>("InimigoTerranDestroyer", 4);
        // Its death is a sequence that ends in Morrer.
        destroyer.morrerAoAcabarVida = false;
        // Three arrays of four are filled in one loop, so index i of luzes, spinners and waypoints
        // belongs to the same slot.
        destroyer.luzes = new SpriteRenderer[4];
        destroyer.spinners = new Transform[4];
        destroyer.waypoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Lights sit at y 3, one unit apart at x -1.5, -0.5, 0.5 and 1.5, and start off.
            // Spinners sit at y -2, two units apart at x -3, -1, 1 and 3, each with its own Corpo.
            destroyer.luzes[i] = Desenho(Obj("Luz" + i, destroyer.transform, new Vector3(-1.5f + i, 3, 0)), "luz");
            destroyer.luzes[i].gameObject.SetActive(false);
            GameObject spinner = Obj("Spinner" + i, destroyer.transform, new Vector3(-3 + i * 2, -2, 0));
            Corpo(spinner);
            destroyer.spinners[i] = spinner.transform;
            // Each waypoint is a child at its spinner's origin, so it moves with that spinner.
            destroyer.waypoints[i] = Obj("Waypoint" + i, spinner.transform).transform;
        }
        destroyer.satelite = satelite;
        destroyer.SFXwarning = Som("warningDestroyer");
        destroyer.SFXcharge = Som("charge");
        destroyer.shooting = Som("shooting");
        return destroyer;
    }

    BossDOSContainer DOSContainer()
    {
        BossDOSContainer container = Inimigo<BossDOSContainer>("BossDOSContainer", 4);
        container.vida = 2500;
        // The two guardians' deaths take 2000 off; the last phase is the death sequence.
        container.vidaComportamentos = new float[] { 50, 16, 12, 8, 4, 0 };
        container.morrerAoAcabarVida = false;

        container.aro = Obj("Aro", container.transform);
        Desenho(container.aro, "aro");
        container.wayPoints = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight waypoints sit on a circle of radius 5 around the aro's origin: (0, 5) is
            // turned by i * 45 degrees about z, so i = 2 gives (-5, 0). Each waypoint gets the
            // same rotation, so its local up points away from the centre.
            container.wayPoints[i] = Obj("WayPoint" + i, container.aro.transform, Quaternion.Euler(0, 0, i * 45) * new Vector3(0, 5, 0)).transform;
            container.wayPoints[i].localRotation = Quaternion.Euler(0, 0, i * 45);
        }
        container.arosDestruidos = new GameObject[2];
        container.containersQuebrados = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two aroDestruido pieces sit at x -2 and 2, each with a Corpo set to gravity 1, and
            // are switched off. The two broken containers sit at x -1 and 1 and are also off.
            container.arosDestruidos[i] = Obj("AroDestruido" + i, container.transform, new Vector3(i * 4 - 2, 0, 0));
            Desenho(container.arosDestruidos[i], "aroDestruido" + i);
            Corpo(container.arosDestruidos[i], true).gravityScale = 1;
            container.arosDestruidos[i].SetActive(false);
            container.containersQuebrados[i] = Obj("ContainerQuebrado" + i, container.transform, new Vector3(i * 2 - 1, 0, 0));
            Desenho(container.containersQuebrados[i], "containerQuebrado" + i);
            container.containersQuebrados[i].SetActive(false);
        }

        GameObject clock = Prefab("TiroInimigoClock", CamadaTiroInimigo);
        Desenho(clock, "clock");
        Circulo(clock, 1);
        container.tiroClock = clock.AddComponent<TiroInimigoClock>();
        container.shield = shield;
        container.guardiaoPrefab = Inimigo<InimigoDOSGuardiao>("InimigoDOSGuardiao", 1);
        container.bigExplosao = Prefab("BigExplosao").AddComponent<ParticleSystem>();
        container.SFXmaquinaON = Som("maquinaON");
        container.SFXTremor = Som("tremor");
        container.SFXabrindo = Som("abrindo");
        return container;
    }

    BossDarkOldSun DarkOldSun()
    {
        BossDarkOldSun sol = Inimigo<BossDarkOldSun>("BossDarkOldSun", 6);
        sol.vida = 600;
        // The last phase is the death sequence, which ends in the black hole.
        sol.vidaComportamentos = new float[] { 75, 50, 25, 0 };
        Emissor(sol.transform);
        sol.anelDeFogoContainer = Obj("AnelDeFogo", sol.transform);
        sol.esfera = Obj("Esfera", sol.transform);
        Desenho(sol.esfera, "esfera");
        sol.chamaNegraSaindo = Particulas("ChamaNegraSaindo", sol.transform);
        sol.animMorte = Particulas("AnimMorte", sol.transform);
        sol.DOSBlackHole = Particulas("DOSBlackHole", sol.transform);
        // The DOSBlackHole Particulas child starts off; blackHole is a separate prefab.
        sol.DOSBlackHole.gameObject.SetActive(false);
        sol.animMorteParte1 = Prefab("AnimMorteParte1").AddComponent<ParticleSystem>();
        sol.animMorteParte2 = Prefab("AnimMorteParte2").AddComponent<ParticleSystem>();
        sol.animMorteParte3 = Prefab("AnimMorteParte3").AddComponent<ParticleSystem>();
        sol.animMorteBigSplash = Prefab("AnimMorteBigSplash").AddComponent<ParticleSystem>();
        sol.blackHole = Prefab("BlackHole");
        // Only the fireball enemy's GameObject is kept.
        sol.bolaDeFogo = Inimigo<ObstaculoBolaDeFogo>("ObstaculoBolaDeFogo", 1, CamadaObstaculo).gameObject;

        // The flame bomb is built on CamadaTiroInimigo with a Circulo of 1.2 and no Desenho. It
        // has Flame and DarkFlame Particulas children.
        GameObject bomba = Prefab("TiroInimigoFlameBomb", CamadaTiroInimigo);
        Circulo(bomba, 1.2f);
        sol.flameBomb = bomba.AddComponent<TiroInimigoFlameBomb>();
        sol.flameBomb.flame = Particulas("Flame", bomba.transform);
        sol.flameBomb.darkFlame = Particulas("DarkFlame", bomba.transform);

        InimigoDOSAlien alien = Inimigo<InimigoDOSAlien>("InimigoDOSAlien", 1.5f);
        Particulas("Chama", alien.transform);
        Particulas("ChamaNenem", alien.transform);
        // The alien's beam uses the same 41 by 0.6 box as the satellite's. It differs in being on
        // CamadaTiroInimigo and carrying TiroInimigo instead of InimigoRaio. Only the alien's
        // GameObject goes to the sun.
        alien.raio = Prefab("RaioDOSAlien", CamadaTiroInimigo);
        Desenho(alien.raio, "raio");
        Caixa(alien.raio, new Vector2(41, 0.6f)).offset = new Vector2(20.5f, 0);
        alien.raio.AddComponent<TiroInimigo>();
        sol.inimigoSolAlien = alien.gameObject;

        sol.SFXBurnLoop = Som("burnLoop");
        sol.SFXBurst = Som("burst");
        sol.SFXVoid = Som("void");
        sol.SFXFall = Som("fall");
        return sol;
    }
}
