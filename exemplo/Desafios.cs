/*
 * Prefabs.Desafios builds the six challenge prefabs and returns them in a fixed order. It takes
 * its enemies from the stage prefabs passed in rather than making new ones. It expects the array
 * from Fase1 to Fase5 in that order, because each index is cast to its Level type; a wrong type
 * throws InvalidCastException, and a shorter array throws IndexOutOfRangeException. VoidDragon
 * builds the one new boss, reusing the shared onda prefab for three of its effects.
 */
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

/// <summary>
/// The six challenges, in the order of linguaEN's challenge titles, built from the stages' enemies.
/// </summary>
public partial class Prefabs
{
    public Challenge[] Desafios(Level[] fases)
    {
        // Indices 0 to 4 are cast to Level1 through Level5, matching the array that CenaJogo and
        // Cenas build.
        Level1 fase1 = (Level1)fases[0];
        Level2 fase2 = (Level2)fases[1];
        Level3 fase3 = (Level3)fases[2];
        Level4 fase4 = (Level4)fases[3];
        Level5 fase5 = (Level5)fases[4];

        // "Invaders from space!": the class holds no waves of its own.
        Challenge6 invasores = Prefab("Challenge6").AddComponent<Challenge6>();

        // "ARKANO:ID": the void dragon, with money to build drones for it.
        ChallengeEvvonix arkanoid = Prefab("ChallengeEvvonix").AddComponent<ChallengeEvvonix>();
        // Of the six challenges, only this one, the asteroid challenge and the dark challenge set
        // levelUpTipoSelecionavel.
        arkanoid.levelUpTipoSelecionavel = true;
        // The three music parts last 60, 120 and 60 seconds.
        arkanoid.musicaPt1 = Som("evvonix1", 60);
        arkanoid.musicaPt2 = Som("evvonix2", 120);
        arkanoid.musicaPt3 = Som("evvonix3", 60);
        arkanoid.fireSpawn = Prefab("FireSpawn").AddComponent<ParticleSystem>();
        arkanoid.fireDraw = Prefab("FireDraw").AddComponent<ParticleSystem>();
        arkanoid.spawnWave = explosao;
        arkanoid.seg = Texto("seg", arkanoid.transform);
        arkanoid.vida = Texto("vida", arkanoid.transform);
        Leitor leitor = arkanoid.gameObject.AddComponent<Leitor>();
        leitor.Ler(arkanoid.seg, "challenge timer");
        leitor.Ler(arkanoid.vida, "boss life");
        // The void background reuses Fundo's three stacked images and adds two particle children,
        // "twigs" and "gas", for BGVoid.
        Background vazio = Fundo("FundoVoid");
        BGVoid bgVoid = vazio.gameObject.AddComponent<BGVoid>();
        bgVoid.twigs = Particulas("twigs", vazio.transform);
        bgVoid.gas = Particulas("gas", vazio.transform);
        arkanoid.backgroundPrefab = vazio;
        arkanoid.voidDragon = VoidDragon();

        Challenge2 asteroides = Prefab("Challenge2").AddComponent<Challenge2>();
        asteroides.levelUpTipoSelecionavel = true;
        asteroides.musica = Som("musicaChallenge2", 120);
        asteroides.asteroid = fase2.asteroid;
        asteroides.asteroidFragmento = fase2.miniAsteroid;
        asteroides.bigAsteroid = fase2.bigAsteroid;
        // The asteroid challenge mixes the asteroids of stage 2 with enemies from stages 5 and 4.
        asteroides.shielder = fase5.shielder;
        asteroides.hive = fase5.hive;
        asteroides.slowField = fase4.slowField;

        Challenge3 serpente = Prefab("Challenge3").AddComponent<Challenge3>();
        serpente.musica = Som("musicaChallenge3", 120);
        serpente.bossSerpente = fase3.serpente;
        // The serpent challenge gets its own canvas panel as a child, and its timer text lives
        // under it.
        serpente.canvas = Painel("canvas", serpente.transform);
        serpente.seg = Texto("seg", serpente.canvas.transform);
        serpente.gameObject.AddComponent<Leitor>().Ler(serpente.seg, "challenge timer");

        Challenge4 escuro = Prefab("Challenge4").AddComponent<Challenge4>();
        escuro.levelUpTipoSelecionavel = true;
        escuro.musica = Som("musicaChallenge4", 120);
        // The darkness prefab holds a child "sombra" drawn with the art "escuridao".
        GameObject escuridao = Prefab("Escuridao");
        Desenho(Obj("sombra", escuridao.transform), "escuridao");
        escuro.escuridaoPrefab = escuridao.AddComponent<Escuridao>();
        escuro.spinner = fase1.inimigoSpinner;
        escuro.mini = fase1.inimigoMini;
        escuro.laserWall = fase1.laserWall;
        escuro.boss1 = fase1.boss1;
        escuro.satelite = fase5.satelite;
        escuro.shielder = fase5.shielder;
        escuro.firefly = fase4.viperFireFly;

        Challenge5 ricochete = Prefab("Challenge5").AddComponent<Challenge5>();
        ricochete.musica = Som("musicaChallenge5", 120);
        ricochete.cannon = fase1.inimigoSpinnerCannon;
        ricochete.spinner = fase1.inimigoSpinner;
        ricochete.boss1 = fase1.boss1;
        ricochete.core = fase1.core;

        // The array order is Challenge6, ChallengeEvvonix, Challenge2, Challenge3, Challenge4 and
        // Challenge5.
        return new Challenge[] { invasores, arkanoid, asteroides, serpente, escuro, ricochete };
    }

    BossVoidDragon VoidDragon()
    {
        BossVoidDragon dragao = Inimigo<BossVoidDragon>("BossVoidDragon", 4);
        dragao.vida = 1000;
        // There are four values, in descending order, alongside a life of 1000.
        dragao.vidaComportamentos = new float[] { 80, 60, 40, 20 };
        dragao.morrerAoAcabarVida = false;
        dragao.raio = Raio();
        dragao.dummyPrefab = Prefab("PlataformaDummy").AddComponent<PlataformaDummy>();
        dragao.tiroGigante = BalaGigante();
        dragao.tentaculos = new GameObject[4];
        // Each of the four tentacles is a child with a Cloth component and the sprite "tentaculo".
        for (int i = 0; i < 4; i++)
        {
            dragao.tentaculos[i] = Obj("tentaculo" + i, dragao.transform);
            dragao.tentaculos[i].AddComponent<Cloth>();
            Desenho(dragao.tentaculos[i], "tentaculo");
        }
        dragao.visualWave = Particulas("visualWave", dragao.transform);
        dragao.visualParticles = Particulas("visualParticles", dragao.transform);
        dragao.visualSprite = Desenho(Obj("visual", dragao.transform), "dragao");
        // One onda prefab serves as the impact, the wave and the shock spawn wave.
        dragao.impact = onda;
        dragao.wave = onda;
        dragao.shockSpawnWave = onda;
        dragao.voidBloods = new ParticleSystem[4];
        // This makes four separate particle children, "voidBlood0" to "voidBlood3".
        for (int i = 0; i < 4; i++) dragao.voidBloods[i] = Particulas("voidBlood" + i, dragao.transform);
        dragao.flameMorte = Particulas("flameMorte", dragao.transform);
        return dragao;
    }
}
