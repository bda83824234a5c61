/*
 * Builds the "Game" scene in code from one Prefabs instance: camera, sound objects, GM with its
 * companion components, the ship, the enemy routes, the markers, the HUD and the menus. Construrir
 * wires each component's fields to objects it has just made or to prefabs, and later steps look up
 * earlier objects by name or child index, so the helper calls must run in this order. Two examples
 * are the ship's "Habilidades" mounts and the HUD's "ArmaECooldown" panel. The static inspetor
 * hook runs last, so it can override anything set on GM. ConstruirStressTest reuses Construir with
 * the hook set, then finds the canvas and GM by name to add its test panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Plugins.Smart2DWaypoints.Scripts;
using static Construtor;

/// <summary>
/// The scene "Game": the camera, GM with its managers, the ship, the routes and marks, the HUD and
/// the menus, with just the children the scripts look up by name or index.
/// </summary>
public static class CenaJogo
{
    /// <summary>
    /// Values set on GM as the scene's inspector would (for a scene opened without the title
    /// screen, when no DATA exists).
    /// </summary>
    public static System.Action<GM> inspetor;

    public static void Construir()
    {
        // Every stage, challenge and prefab below comes from this one instance. The stage array
        // built below is also handed to p.Desafios, which casts each index back to Level1 through
        // Level5, so that array must stay in stage order.
        Prefabs p = new Prefabs();

        // At z = -10 the camera sits in front of the objects, which the builders place at z = 0.
        GameObject camera = Obj("MainCamera", null, new Vector3(0, 0, -10));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();

        GameObject sfx = Obj("SFX");
        SFX som = sfx.AddComponent<SFX>();
        // Som makes a named clip of the given length in seconds: 120 for the boss music here, and
        // the default of 1 for the other three.
        som.musicaBoss = Som("musicaBoss", 120);
        som.SFXErro = Som("erro");
        som.SFXSelecionar = Som("selecionar");
        som.SFXProximoBotao = Som("proximoBotao");

        Obj("HyperEmitter").AddComponent<HyperEmitter>().somDisparo = Som("disparo", 0.2f);

        // GM, VFX, Lingua, LevelUp and Energia share one object. The locals keep the references
        // that Canvas and the weapon arrays below wire up.
        GameObject gmObj = Obj("GM");
        GM gm = gmObj.AddComponent<GM>();
        VFX vfx = gmObj.AddComponent<VFX>();
        gmObj.AddComponent<Lingua>();
        LevelUp levelUp = gmObj.AddComponent<LevelUp>();
        Energia energia = gmObj.AddComponent<Energia>();

        // The ship must exist before the weapon mounts further down, which are found through
        // gm.Nave.transform.
        gm.Nave = Nave(p);
        gm.rotasObj = Rotas();
        gm.level = new Level[] { p.Fase1(), p.Fase2(), p.Fase3(), p.Fase4(), p.Fase5() };
        gm.NaveFTL = p.naveFTL;
        gm.tutorial = p.tutorial;
        gm.curaItem = p.cura;
        gm.energyItem = p.energia;
        gm.dinheiroItem = p.dinheiro;
        gm.SFXDinheiro = Som("dinheiro");
        gm.valoresDinheiro = new int[] { 1, 5, 10, 50, 100 };
        gm.tiroInimigoGenerico = p.tiroInimigoGenerico;
        // This is layer 31, which CamadasDeFisica sets to ignore collisions with all 32 layers.
        gm.layerDesativados = CamadaDesativados;
        gm.obstaculoCheckpoint = p.checkpoint;

        // These are three points above the arena at y = 20: one centred and two at x = -20 and x =
        // 20.
        GameObject marcadores = Obj("Marcadores");
        MARCADORES m = marcadores.AddComponent<MARCADORES>();
        m.UpOut = Obj("UpOut", marcadores.transform, new Vector3(0, 20, 0)).transform;
        m.LeftUpOut = Obj("LeftUpOut", marcadores.transform, new Vector3(-20, 20, 0)).transform;
        m.RightUpOut = Obj("RightUpOut", marcadores.transform, new Vector3(20, 20, 0)).transform;
        gm.Marcadores = marcadores;

        // Armas names each prefab by type and index. For example, the two ship upgrades are
        // "UpgradeNave0" and "UpgradeNave1", and the defensives run from "Defensiva0" to
        // "Defensiva2".
        levelUp.primarias = Armas("Primaria", 5);
        levelUp.secundarias = Armas("Secundaria", 5);
        levelUp.auxiliares = Armas("Auxiliar", 5);
        levelUp.upgradesNave = Armas("UpgradeNave", 2);
        levelUp.defensivas = Armas("Defensiva", 3);

        // The ship comes with the weapons LevelUp starts with (primary, secondary and defensive
        // 0) and the drone mount on its mounts.
        Transform suportes = gm.Nave.transform.Find("Habilidades");
        // Nave gave "Habilidades" six children, named "0" to "5". Only children 0, 1, 2 and 4 get
        // something here, so children 3 and 5 stay empty.
        Obj("Primaria0", suportes.GetChild(0)).AddComponent<Habilidade>();
        Obj("Secundaria0", suportes.GetChild(1)).AddComponent<Habilidade>();
        Obj("HabilidadeAux", suportes.GetChild(2)).AddComponent<HabilidadeAux>();
        Obj("Defensiva0", suportes.GetChild(4)).AddComponent<Habilidade>();

        // The canvas comes after the ship and the components above, because it writes into gm, vfx
        // and energia.
        Canvas(p, gm, vfx, energia);
        // The challenges reuse gm.level, so their enemies are the same prefab objects the stages
        // hold.
        gm.challengeDataPrefab = MenuDesafios.Construir(p.Desafios(gm.level));
        inspetor?.Invoke(gm);
    }

    /// <summary>
    /// The stress test's scene: the game's scene in test mode (no stage routine) with the test.
    /// </summary>
    public static void ConstruirStressTest()
    {
        // The hook is set only for this one build and cleared right after it. Without the reset, a
        // later build of "Game" would also run in test mode.
        inspetor = gm => gm.emTeste = true;
        Construir();
        inspetor = null;
        // This relies on Construir having named its root panel "Canvas" and its manager object
        // "GM".
        GameObject g = Painel("StressTest", GameObject.Find("Canvas").transform);
        StressTest teste = g.AddComponent<StressTest>();
        teste.tiro = GameObject.Find("GM").GetComponent<GM>().tiroInimigoGenerico;
        teste.texto = Texto("texto", g.transform);
        teste.fps = Texto("fps", g.transform);
        Leitor leitor = g.AddComponent<Leitor>();
        leitor.Ler(teste.texto, "stress test");
        leitor.Ler(teste.fps, "fps");
    }

    static Nave Nave(Prefabs p)
    {
        // The ship is on layer 12, the only layer the item layer still collides with under
        // CamadasDeFisica.
        GameObject g = Obj("Nave", null, CamadaNave);
        g.tag = "Player";
        Desenho(g, "nave");
        Corpo(g);
        Circulo(g, 0.5f);
        GameObject habilidades = Obj("Habilidades", g.transform);
        // These are six empty mount children named "0" to "5", which Construir later reaches by
        // child index.
        for (int i = 0; i < 6; i++) Obj(i.ToString(), habilidades.transform);
        Nave nave = g.AddComponent<Nave>();
        nave.ExplosaoMorte = p.explosao.gameObject;
        nave.tipoNaveModelos = new GameObject[5];
        // This makes five ship models, "ModeloNave0" to "ModeloNave4", each drawn with the art of
        // the same index.
        for (int i = 0; i < 5; i++)
        {
            nave.tipoNaveModelos[i] = Prefab("ModeloNave" + i);
            Desenho(nave.tipoNaveModelos[i], "modeloNave" + i);
        }
        return nave;
    }

    static Habilidade[] Armas(string nome, int qtd)
    {
        // Builds qtd prefabs named nome plus index, each with a Habilidade, and returns them in
        // that order. A qtd of 0 gives an empty array.
        Habilidade[] armas = new Habilidade[qtd];
        for (int i = 0; i < qtd; i++) armas[i] = Prefab(nome + i).AddComponent<Habilidade>();
        return armas;
    }

    /// <summary>
    /// Routes from above the screen through the arena and out of it; the stages pick them by index.
    /// </summary>
    static GameObject Rotas()
    {
        // Each route is a list of points in world units, and a stage's route index is its position
        // in this array. Most routes enter from y = 15 to 22, route 9 enters at x = -40, and each
        // route ends at x = ±40 or y = -30. Routes 1/2, 4/5, 7/8 and 10/11 are mirror images in x.
        Vector2[][] pontos = new Vector2[][]
        {
            new Vector2[] { new Vector2(-30, 18), new Vector2(-15, 8), new Vector2(0, 4), new Vector2(15, 8), new Vector2(40, 18) },
            new Vector2[] { new Vector2(-15, 22), new Vector2(-15, 0), new Vector2(-5, -5), new Vector2(10, 0), new Vector2(40, 10) },
            new Vector2[] { new Vector2(15, 22), new Vector2(15, 0), new Vector2(5, -5), new Vector2(-10, 0), new Vector2(-40, 10) },
            new Vector2[] { new Vector2(0, 22), new Vector2(0, -30) },
            new Vector2[] { new Vector2(-20, 22), new Vector2(-5, 5), new Vector2(-20, -5), new Vector2(-5, -15), new Vector2(-10, -30) },
            new Vector2[] { new Vector2(20, 22), new Vector2(5, 5), new Vector2(20, -5), new Vector2(5, -15), new Vector2(10, -30) },
            new Vector2[] { new Vector2(-25, 15), new Vector2(0, 0), new Vector2(25, 15), new Vector2(40, 20) },
            new Vector2[] { new Vector2(-25, 20), new Vector2(-10, 5), new Vector2(10, -5), new Vector2(40, -20) },
            new Vector2[] { new Vector2(25, 20), new Vector2(10, 5), new Vector2(-10, -5), new Vector2(-40, -20) },
            new Vector2[] { new Vector2(-40, 10), new Vector2(40, 10) },
            new Vector2[] { new Vector2(-10, 22), new Vector2(10, 10), new Vector2(-10, 0), new Vector2(10, -10), new Vector2(0, -30) },
            new Vector2[] { new Vector2(10, 22), new Vector2(-10, 10), new Vector2(10, 0), new Vector2(-10, -10), new Vector2(0, -30) },
        };
        GameObject rotas = Obj("Rotas");
        for (int r = 0; r < pontos.Length; r++)
        {
            // Each route is a "RotaN" child of "Rotas" with a Path component. Its points become
            // children in array order, named "Ponto0" onward.
            GameObject rota = Obj("Rota" + r, rotas.transform);
            rota.AddComponent<Path>();
            // The Vector2 converts to a Vector3 with z = 0, which selects the Obj overload that
            // takes a local position.
            for (int i = 0; i < pontos[r].Length; i++) Obj("Ponto" + i, rota.transform, pontos[r][i]);
        }
        return rotas;
    }

    static void Canvas(Prefabs p, GM gm, VFX vfx, Energia energia)
    {
        // The canvas has no parent, so it sits at the scene root. Its name "Canvas" is what
        // ConstruirStressTest searches for.
        GameObject canvas = Painel("Canvas", null);
        Leitor leitor = canvas.AddComponent<Leitor>();

        vfx.tela = Imagem("Tela", canvas.transform);
        vfx.tela.color = Color.black;

        vfx.titulo = Painel("Titulo", canvas.transform);
        vfx.tituloTexto = Texto("titulo", vfx.titulo.transform);
        vfx.subTituloTexto = Texto("subTitulo", vfx.titulo.transform);
        leitor.Ler(vfx.tituloTexto, "title");
        leitor.Ler(vfx.subTituloTexto, "subtitle");

        vfx.warning = Painel("Warning", canvas.transform);
        vfx.warningTexto = Texto("texto", vfx.warning.transform);
        vfx.warningLegenda = Texto("legenda", vfx.warning.transform);
        // The warning clip lasts 2 seconds, while the caution clip below uses the default 1
        // second.
        vfx.SFXWarning = Som("warning", 2);
        leitor.Ler(vfx.warningTexto, "warning");
        leitor.Ler(vfx.warningLegenda, "warning caption");

        vfx.popUpPrefab = p.popUp;
        vfx.cautionMarkPrefab = p.cautionMark;
        vfx.SFXCaution = Som("caution");

        vfx.dinheiroInfo = Painel("DinheiroInfo", canvas.transform);
        vfx.dinheiroInfo.AddComponent<CanvasGroup>();
        vfx.dinheiroInfoTexto = Texto("texto", vfx.dinheiroInfo.transform);
        vfx.dinheiroProximoLevelInfo = Texto("DinheiroProximoLevelInfo", canvas.transform);
        // GM and VFX hold the same money panel object, not two copies.
        gm.dinheiroInfo = vfx.dinheiroInfo;

        // VFX keeps the panel, and GM keeps its transform.
        GameObject lifeEnergia = HUD(canvas.transform, energia);
        vfx.lifeEnergia = lifeEnergia;
        gm.lifeEnergia = lifeEnergia.transform;

        energia.bossLifeBar = Painel("BossLifeBar", canvas.transform);
        // The boss bar holds its fill image's transform, not the Image itself.
        energia.bossLifeBarPreenchimento = Imagem("preenchimento", energia.bossLifeBar.transform).transform;

        // The end-of-stage panel and the prompt come back inactive, because their builders switch
        // them off before returning.
        vfx.endLevelScore = FimDeFase(canvas.transform, leitor);
        vfx.prompt = Prompt(canvas.transform, leitor);

        UIUpgradeMenu menu = MenuUpgrade.Construir(canvas.transform, p, leitor);
        vfx.upgradeMenu = menu;
        vfx.menuOpcoes = menu.menuOpcoes.GetComponent<MenuOpcoes>();
        menu.iconesLifeBarra = new Image[4];
        // The four icons go into the HUD's "ArmaECooldown" panel, found by name. This only works
        // because HUD ran first; without that panel, Find gives null and the icons would be
        // created at the scene root.
        for (int i = 0; i < 4; i++) menu.iconesLifeBarra[i] = Imagem("icone" + i, lifeEnergia.transform.Find("ArmaECooldown"));

        // Cliques.Pausa finds this manager by type, so the canvas must hold exactly this
        // component.
        canvas.AddComponent<UIMenuManager>().menuPrincipal = menu;

        vfx.UISelecionarNave = MenuUpgrade.SelecionarNave(canvas.transform, leitor);

        // Each debug text is a child of the panel, and GM keeps the whole panel object.
        GameObject debug = Painel("DebugInfo", canvas.transform);
        DEBUGInfo info = debug.AddComponent<DEBUGInfo>();
        info.InimigosText = Texto("inimigos", debug.transform);
        info.DronesText = Texto("drones", debug.transform);
        info.TirosText = Texto("tiros", debug.transform);
        info.TirosInimigoText = Texto("tirosInimigos", debug.transform);
        info.PickUpsText = Texto("pickUps", debug.transform);
        leitor.Ler(info.InimigosText, "debug enemies");
        leitor.Ler(info.DronesText, "debug drones");
        leitor.Ler(info.TirosText, "debug shots");
        leitor.Ler(info.TirosInimigoText, "debug enemy shots");
        leitor.Ler(info.PickUpsText, "debug pick-ups");
        gm.debugInfo = debug;
    }

    static GameObject HUD(Transform canvas, Energia energia)
    {
        GameObject lifeEnergia = Painel("LifeEnergia", canvas);
        // This CanvasGroup is the one the collider below passes to LifeEnergiaCollider.
        lifeEnergia.AddComponent<CanvasGroup>();
        GameObject arma = Painel("ArmaECooldown", lifeEnergia.transform);
        GameObject mascara = Painel("mascara", arma.transform);
        // Three cooldown images sit under the "mascara" panel inside "ArmaECooldown".
        for (int i = 0; i < 3; i++) Imagem("cooldown" + i, mascara.transform);
        Painel("Escotilha", arma.transform);
        energia.lifeBarra = Painel("LifeBarra", lifeEnergia.transform).transform;
        energia.energiaBarra = Imagem("EnergiaBarra", lifeEnergia.transform).transform;
        energia.textoDrones = Texto("Drones", lifeEnergia.transform);
        // This is a UI-layer prefab, with a RectTransform and an Image, for the life bar's
        // segments.
        energia.segmentoLife = Prefab("SegmentoLife", CamadaUI);
        energia.segmentoLife.AddComponent<RectTransform>();
        energia.segmentoLife.AddComponent<Image>();

        // The panel's area on the field, bottom left, where the ship makes it fade.
        GameObject colisor = Obj("Colisor", lifeEnergia.transform, new Vector3(-19, -12, 0), CamadaUI);
        // The trigger box is 10×4 at local (-19, -12), on the UI layer. CamadasDeFisica makes that
        // layer ignore enemies, enemy shots and obstacles, so among the game's layers it still
        // meets the ship and the ship's shots.
        Caixa(colisor, new Vector2(10, 4));
        colisor.AddComponent<LifeEnergiaCollider>().painel = lifeEnergia.GetComponent<CanvasGroup>();
        return lifeEnergia;
    }

    static EndLevelScore FimDeFase(Transform canvas, Leitor leitor)
    {
        GameObject g = Painel("EndLevelScore", canvas);
        EndLevelScore fim = g.AddComponent<EndLevelScore>();
        fim.titulo = Texto("titulo", g.transform);
        fim.inimigosTexto = Texto("inimigos", g.transform);
        fim.dinheiroTexto = Texto("dinheiro", g.transform);
        fim.bonusTexto = Texto("bonus", g.transform);
        leitor.Ler(fim.titulo, "stage clear");
        leitor.Ler(fim.inimigosTexto, "enemies destroyed");
        leitor.Ler(fim.dinheiroTexto, "money earned");
        leitor.Ler(fim.bonusTexto, "clear bonus");
        // The panel is built inactive, so the stage begins with it hidden.
        g.SetActive(false);
        return fim;
    }

    static UIPrompt Prompt(Transform canvas, Leitor leitor)
    {
        GameObject g = Painel("Prompt", canvas);
        UIPrompt prompt = g.AddComponent<UIPrompt>();
        prompt.texto = Texto("texto", g.transform);
        leitor.Ler(prompt.texto, "prompt");
        prompt.botoes = new Button[3];
        // The buttons are named "Sim", "Nao" and "Terceira" at indices 0, 1 and 2. Each has a
        // child text labelled "prompt button 1" to "prompt button 3".
        string[] nomes = new string[] { "Sim", "Nao", "Terceira" };
        for (int i = 0; i < 3; i++)
        {
            prompt.botoes[i] = Botao(nomes[i], g.transform);
            leitor.Ler(Texto("text", prompt.botoes[i].transform), "prompt button " + (i + 1));
        }
        g.SetActive(false);
        return prompt;
    }
}
