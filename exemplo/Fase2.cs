/*
 * Builds the stage 2 level prefab. Fase2 makes the Level2 object and sets its music and
 * background. It then creates each enemy, obstacle, effect and sound it spawns, stores them in the
 * level's fields and returns the level. Objects that point at each other are built in order, so
 * the fragment exists before the asteroid that holds it.
 */
using UnityEngine;
using static Construtor;

/// <summary>
/// Stage 2 and what it spawns.
/// </summary>
public partial class Prefabs
{
    public Level2 Fase2()
    {
        GameObject g = Prefab("Level2");
        Level2 level = g.AddComponent<Level2>();
        level.musica = Som("musicaFase2", 120);
        level.backgroundPrefab = Fundo("Fundo2");

        level.inimigoMini = Inimigo<InimigoTerranMini>("InimigoTerranMini", 0.8f);
        level.inimigoMini.superEmitter = Emissor(level.inimigoMini.transform);
        level.inimigoBomba = Bomba();

        level.miniAsteroid = Inimigo<InimigoAsteroidFragmento>("InimigoAsteroidFragmento", 0.6f);
        level.miniAsteroid.sprites = Artes("fragmento", 4);
        level.asteroid = Inimigo<InimigoAsteroid>("InimigoAsteroid", 0.8f);
        // Solid unless the stage makes it a trigger.
        level.asteroid.GetComponent<Collider2D>().isTrigger = false;
        // The asteroid points at the fragment prefab made above. If the fragment were built later,
        // this would copy an unset field.
        level.asteroid.fragmento = level.miniAsteroid;
        level.bigAsteroid = Inimigo<BigAsteroid>("BigAsteroid", 4, CamadaObstaculo);

        level.explosao = explosao;
        GameObject rocha = Prefab("RockExplosion");
        rocha.AddComponent<ParticleSystem>();
        level.rockExplosion = rocha.AddComponent<ExplosaoVFX>();
        level.rockExplosion.som = Som("rockExplosion");
        level.SFXBigsteroideColisao = Som("bigsteroideColisao", 2);

        level.bigCrystal = Inimigo<ObstaculoBigCrystal>("BigCrystal", 3, CamadaObstaculo);

        // The void ship and the black hole get the same setup: an emitter on their own transform,
        // 300 life and a single vidaComportamentos entry of 50.
        level.voidShip = Inimigo<InimigoVoidShip>("InimigoVoidShip", 3);
        level.voidShip.superEmitter = Emissor(level.voidShip.transform).GetComponent<SuperEmitter>();
        level.voidShip.vida = 300;
        level.voidShip.vidaComportamentos = new float[] { 50 };
        level.blackHole = Inimigo<InimigoBlackHole>("InimigoBlackHole", 2.5f);
        level.blackHole.superEmitter = Emissor(level.blackHole.transform).GetComponent<SuperEmitter>();
        level.blackHole.vida = 300;
        level.blackHole.vidaComportamentos = new float[] { 50 };
        return level;
    }
}
