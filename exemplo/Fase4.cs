/*
 * Builds the stage 4 level prefab: the Viper fleet, the power-up they share and the two bosses.
 * Fase4 first makes the pieces others hold: the slow field, the giant bullet and the beam. It then
 * hands the same instances around. The one ViperPowerup goes to all four Viper enemies and the
 * spawner, the beam goes to the drone and the juggernaut, and the juggernaut goes to the spawner,
 * so the juggernaut is built first. A Parte carries its own InimigoGenerico and life; a Peca only
 * Desenho and a kinematic Rigidbody2D.
 */
using UnityEngine;
using static Construtor;

/// <summary>
/// Stage 4 and what it spawns: the Viper fleet, its power-ups and the two bosses.
/// </summary>
public partial class Prefabs
{
    /// <summary>
    /// Public Camada value that PowerupViper passes to Prefab for the power-up.
    /// </summary>
    public const int CamadaViperPowerup = 27;

    public Level4 Fase4()
    {
        GameObject g = Prefab("Level4");
        Level4 level = g.AddComponent<Level4>();
        level.musica = Som("musicaFase4", 120);
        level.backgroundPrefab = Fundo("Fundo4");

        level.slowField = Inimigo<ObstaculoSlowField>("ObstaculoSlowField", 0.5f, CamadaObstaculo);

        InimigoBulletGigante balaGigante = BalaGigante();
        InimigoRaio raio = Raio();
        ViperPowerup powerup = PowerupViper(raio, level.slowField);

        level.viperWing = Inimigo<InimigoViperWing>("InimigoViperWing", 1);
        level.viperWing.viperPowerup = powerup;
        // The wings are Parte children one unit to each side, each with its own InimigoGenerico
        // and the default 10 life.
        level.viperWing.wingL = Parte("wingL", level.viperWing.transform, new Vector3(-1, 0, 0));
        level.viperWing.wingR = Parte("wingR", level.viperWing.transform, new Vector3(1, 0, 0));
        // Only the body is shot: its death still moves the wings, which then go with it.
        level.viperWing.wingL.GetComponent<InimigoGenerico>().colidirComTiro = false;
        level.viperWing.wingR.GetComponent<InimigoGenerico>().colidirComTiro = false;
        // Each wing carries a TrailRenderer on a child named trail.
        Obj("trail", level.viperWing.wingL.transform).AddComponent<TrailRenderer>();
        Obj("trail", level.viperWing.wingR.transform).AddComponent<TrailRenderer>();
        level.viperWing.tiroPrefab = tiroInimigoGenerico;
        level.viperWing.shockwave = onda;

        level.viperClaw = Inimigo<InimigoViperClaw>("InimigoViperClaw", 1.2f);
        level.viperClaw.viperPowerup = powerup;
        // The claws hang from a container child at (-1, 1) and (1, 1) rather than from the body.
        // Moving or turning the container carries both claws and their trails.
        level.viperClaw.container = Obj("container", level.viperClaw.transform);
        level.viperClaw.garraL = Obj("garraL", level.viperClaw.container.transform, new Vector3(-1, 1, 0));
        level.viperClaw.garraR = Obj("garraR", level.viperClaw.container.transform, new Vector3(1, 1, 0));
        Desenho(level.viperClaw.garraL, "garra");
        Desenho(level.viperClaw.garraR, "garra");
        level.viperClaw.trailL = level.viperClaw.garraL.AddComponent<TrailRenderer>();
        level.viperClaw.trailR = level.viperClaw.garraR.AddComponent<TrailRenderer>();

        level.viperFireFly = Inimigo<InimigoViperFirefly>("InimigoViperFirefly", 1);
        level.viperFireFly.viperPowerup = powerup;
        level.viperFireFly.asaL = Parte("asaL", level.viperFireFly.transform, new Vector3(-1, 0, 0));
        level.viperFireFly.asaR = Parte("asaR", level.viperFireFly.transform, new Vector3(1, 0, 0));
        level.viperFireFly.shockwave = onda;

        level.viperShooter = Inimigo<InimigoViperShooter>("InimigoViperShooter", 1.5f);
        level.viperShooter.viperPowerup = powerup;
        level.viperShooter.canhaoL = Obj("canhaoL", level.viperShooter.transform, new Vector3(-1.5f, 0, 0));
        level.viperShooter.canhaoR = Obj("canhaoR", level.viperShooter.transform, new Vector3(1.5f, 0, 0));
        // Each cannon has a ponto child one unit below it. The shooter keeps those transforms and
        // holds both the generic shot and the missile prefab.
        level.viperShooter.canhaoLPonto = Obj("ponto", level.viperShooter.canhaoL.transform, new Vector3(0, -1, 0)).transform;
        level.viperShooter.canhaoRPonto = Obj("ponto", level.viperShooter.canhaoR.transform, new Vector3(0, -1, 0)).transform;
        level.viperShooter.laser = Desenho(Obj("laser", level.viperShooter.transform), "laser");
        level.viperShooter.tiro = tiroInimigoGenerico;
        level.viperShooter.missil = missil;
        level.viperShooter.shockwave = onda;

        level.juggernaut = Juggernaut(balaGigante, raio);
        level.spawner = Spawner(balaGigante, powerup, level.juggernaut);
        return level;
    }

    /// <summary>
    /// A part of an enemy that is shot and dies on its own (wing, shield, arm).
    /// </summary>
    GameObject Parte(string nome, Transform pai, Vector3 posicao, float vida = 10)
    {
        // Built on CamadaInimigo, with the part's name reused as its Desenho key, a Circulo of 0.8
        // and the shared explosao as its death explosion. Life defaults to 10; the spawner passes
        // 150, 120 and 100.
        GameObject g = Obj(nome, pai, posicao, CamadaInimigo);
        Desenho(g, nome);
        Circulo(g, 0.8f);
        InimigoGenerico parte = g.AddComponent<InimigoGenerico>();
        parte.ExplosaoMorte = explosao.gameObject;
        parte.vida = vida;
        return g;
    }

    InimigoBulletGigante BalaGigante()
    {
        // The giant bullet is built on CamadaTiroInimigo with Corpo with true, a Circulo of 1 and
        // Som "impactoGigante". The juggernaut and the spawner both hold this one prefab.
        GameObject g = Prefab("InimigoBulletGigante", CamadaTiroInimigo);
        Desenho(g, "balaGigante");
        Corpo(g, true);
        Circulo(g, 1);
        InimigoBulletGigante bala = g.AddComponent<InimigoBulletGigante>();
        bala.somImpacto = Som("impactoGigante");
        return bala;
    }

    /// <summary>
    /// A beam along its x axis, 40 long.
    /// </summary>
    InimigoRaio Raio()
    {
        GameObject g = Prefab("InimigoRaio", CamadaInimigo);
        Desenho(g, "raio");
        // Caixa gets a size of 40 by 1, with its offset moved 20 along x. The box therefore runs
        // from x 0 to x 40 in local space: one end sits on the object's origin and the beam
        // extends along +x.
        Caixa(g, new Vector2(40, 1)).offset = new Vector2(20, 0);
        return g.AddComponent<InimigoRaio>();
    }

    ViperPowerup PowerupViper(InimigoRaio raio, ObstaculoSlowField slowField)
    {
        // The power-up gets Corpo without the second argument, a Circulo of 0.5 and a
        // TrailRenderer. It carries four numbered Particulas children plus a spawn one.
        GameObject g = Prefab("ViperPowerup", CamadaViperPowerup);
        Desenho(g, "viperPowerup");
        Corpo(g);
        Circulo(g, 0.5f);
        g.AddComponent<TrailRenderer>();
        ViperPowerup powerup = g.AddComponent<ViperPowerup>();
        powerup.particle1 = Particulas("particle1", g.transform);
        powerup.particle2 = Particulas("particle2", g.transform);
        powerup.particle3 = Particulas("particle3", g.transform);
        powerup.particle4 = Particulas("particle4", g.transform);
        powerup.spawn = Particulas("spawn", g.transform);
        // Shares the shield prefab and the stage's slow field, which Fase4 also keeps in
        // level.slowField.
        powerup.shield = shield;
        powerup.slowField = slowField;
        powerup.SFXPowerUp = Som("powerUp");

        // The drone and minion prefabs live on the power-up, and the spawner later takes this same
        // minion from it.
        powerup.drone = Inimigo<InimigoViperDrone>("InimigoViperDrone", 0.8f);
        powerup.drone.rocket = Obj("rocket", powerup.drone.transform);
        Desenho(powerup.drone.rocket, "rocket");
        powerup.drone.raio = raio;
        powerup.drone.shockwave = onda;
        powerup.drone.VFXTeleport = powerup.drone.gameObject.AddComponent<_2dxFX_NewTeleportation2>();

        powerup.minion = Inimigo<InimigoViperSpawnerMinion>("InimigoViperSpawnerMinion", 0.8f);
        powerup.minion.VFXSpawn = powerup.minion.gameObject.AddComponent<_2dxFX_NewTeleportation2>();
        return powerup;
    }

    BossViperSpawner Spawner(InimigoBulletGigante balaGigante, ViperPowerup powerup, BossViperJuggernaut juggernaut)
    {
        BossViperSpawner boss = Inimigo<BossViperSpawner>("BossViperSpawner", 3);
        // The spawner has 2000 life and morrerAoAcabarVida false. Its escudo, bracoR and two arcs
        // are Parte children with 150, 120 and 100 life, at (0, -3), (3, 0), (-2, 1) and (2, 1).
        boss.vida = 2000;
        boss.morrerAoAcabarVida = false;
        boss.juggernaut = juggernaut;
        boss.escudo = Parte("escudo", boss.transform, new Vector3(0, -3, 0), 150).GetComponent<InimigoGenerico>();
        boss.bracoR = Parte("bracoR", boss.transform, new Vector3(3, 0, 0), 120).GetComponent<InimigoGenerico>();
        // bracoRponto sits 2 above the arm. centroArc at (0, 1) lies midway between the arcs at
        // (-2, 1) and (2, 1).
        boss.bracoRponto = Obj("ponto", boss.bracoR.transform, new Vector3(0, 2, 0)).transform;
        boss.arcL = Parte("arcL", boss.transform, new Vector3(-2, 1, 0), 100).GetComponent<InimigoGenerico>();
        boss.arcR = Parte("arcR", boss.transform, new Vector3(2, 1, 0), 100).GetComponent<InimigoGenerico>();
        boss.particlesArcL = Particulas("particlesArcL", boss.transform);
        boss.particlesArcR = Particulas("particlesArcR", boss.transform);
        boss.centroArc = Obj("centroArc", boss.transform, new Vector3(0, 1, 0)).transform;
        boss.minion = powerup.minion;
        boss.shockwave = onda;
        boss.balaGigante = balaGigante;
        boss.SFXDispararCanhao = Som("dispararCanhao");
        boss.viperPowerUp = powerup;
        return boss;
    }

    /// <summary>
    /// The body holds the cores and the cannon (shown in phase 3) and the parts that come in with
    /// the spawn and fall away at the end, each with a body of its own.
    /// </summary>
    BossViperJuggernaut Juggernaut(InimigoBulletGigante balaGigante, InimigoRaio raio)
    {
        BossViperJuggernaut boss = Inimigo<BossViperJuggernaut>("BossViperJuggernaut", 4);
        boss.vida = 600;
        boss.vidaComportamentos = new float[] { 85, 70, 55, 40, 20, 0 };
        boss.morrerAoAcabarVida = false;
        boss.VFXSpawn = boss.gameObject.AddComponent<_2dxFX_NewTeleportation2>();

        // The cores at x -1 and 1 and the cannon at the centre are Desenho children that start
        // switched off.
        boss.coreL = Desenho(Obj("coreL", boss.transform, new Vector3(-1, 0, 0)), "core");
        boss.coreR = Desenho(Obj("coreR", boss.transform, new Vector3(1, 0, 0)), "core");
        boss.cannon = Desenho(Obj("cannon", boss.transform), "cannon");
        boss.coreL.gameObject.SetActive(false);
        boss.coreR.gameObject.SetActive(false);
        boss.cannon.gameObject.SetActive(false);

        // Every Peca below except the foot starts inactive. The arm pontos sit 2 below each arm,
        // and the arms sit at (-1, 0.68) and (1, 0.68).
        boss.bracoL = Peca("bracoL", boss.transform, new Vector3(-1, 0.68f, 0));
        boss.bracoR = Peca("bracoR", boss.transform, new Vector3(1, 0.68f, 0));
        boss.bracoLPonto = Obj("ponto", boss.bracoL.transform, new Vector3(0, -2, 0)).transform;
        boss.bracoRPonto = Obj("ponto", boss.bracoR.transform, new Vector3(0, -2, 0)).transform;

        // The foot is the only Peca passed true, so it starts active. It gets its own teleport
        // effect, while its footFogo and footAura children start off.
        boss.foot = Peca("foot", boss.transform, new Vector3(0, -1, 0), true);
        boss.foot.AddComponent<_2dxFX_NewTeleportation2>();
        boss.footFogo = Particulas("footFogo", boss.foot.transform);
        boss.footFogo.gameObject.SetActive(false);
        boss.footAura = Desenho(Obj("footAura", boss.foot.transform), "footAura");
        boss.footAura.gameObject.SetActive(false);

        // Eye points sit at x -0.3 and 0.3 on the head, and shoulder points sit at (-2, 1) and (2,
        // 1) on the body.
        boss.cabeca = Peca("cabeca", boss.transform, new Vector3(0, 1, 0));
        boss.cabecaOlhos = Desenho(Obj("olhos", boss.cabeca.transform), "olhos");
        boss.olhoPontoL = Obj("olhoL", boss.cabeca.transform, new Vector3(-0.3f, 0, 0)).transform;
        boss.olhoPontoR = Obj("olhoR", boss.cabeca.transform, new Vector3(0.3f, 0, 0)).transform;
        boss.back = Peca("back", boss.transform, new Vector3(0, 2, 0));
        boss.pontoOmbroL = Obj("ombroL", boss.transform, new Vector3(-2, 1, 0)).transform;
        boss.pontoOmbroR = Obj("ombroR", boss.transform, new Vector3(2, 1, 0)).transform;

        // faisca, bigExplosion and smallExplosion all point to the same explosao prefab.
        boss.balaGigante = balaGigante;
        boss.shockwave = onda;
        boss.shield = shield;
        boss.raio = raio;
        boss.square = new Material("square");
        boss.faisca = explosao;
        boss.bigExplosion = explosao;
        boss.smallExplosion = explosao;
        boss.SFXDispararBig = Som("dispararBig");
        boss.SFXMiniShot = Som("miniShot", 0.2f);
        boss.SFXBulletPattern = Som("bulletPattern", 2);
        boss.SFXLight = Som("light");
        boss.SFXMecanismo1 = Som("mecanismo1");
        boss.SFXMecanismo2 = Som("mecanismo2");
        boss.SFXMecanismo3 = Som("mecanismo3");
        boss.SFXMecanismo4 = Som("mecanismo4");
        boss.SFXTeleport = Som("teleport", 5);
        return boss;
    }

    /// <summary>
    /// A piece of the juggernaut, held by its body until it falls away; all but the foot come in
    /// with the spawn.
    /// </summary>
    static GameObject Peca(string nome, Transform pai, Vector3 posicao, bool ativo = false)
    {
        GameObject g = Obj(nome, pai, posicao);
        Desenho(g, nome);
        // Kinematic, so gravity and forces do not move the piece; it follows its parent's
        // transform.
        g.AddComponent<Rigidbody2D>().isKinematic = true;
        g.SetActive(ativo);
        return g;
    }
}
