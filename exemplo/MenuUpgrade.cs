/*
 * Builds, under a given canvas, the upgrade menu's object tree and the ship selection panel,
 * filling each UI component's fields with the panels, texts, buttons, sprites and sounds made
 * here. Where buttons must be told apart, a BotaoIndex carries a weapon type, a weapon and an
 * upgrade number. Children are created in the order the scripts expect to find them, so creation
 * order fixes the child indices used below. The pause title and the selection texts are registered
 * with the caller's Leitor, with labels for the printed output.
 */
using UnityEngine;
using UnityEngine.UI;
using static Construtor;

/// <summary>
/// The upgrade menu and the ship selection panel of the scene "Game", with the children and
/// components that UIUpgradeMenu and UISelecionarNave look up.
/// </summary>
public static class MenuUpgrade
{
    /// <summary>
    /// This is the number of weapon buttons per type, indexed by type 0 to 5. The Armas loop makes
    /// this many arma buttons in each Tipo panel, and type 2 needs at least five for the
    /// GetChild(4) call below.
    /// </summary>
    static readonly int[] armasPorTipo = new int[] { 5, 5, 5, 2, 3, 3 };

    /// <summary>
    /// Tags a button with its weapon type, weapon and upgrade number. Callers pass 0 for the parts
    /// that do not apply, so the upgrade row uses (0, 0, j) and the weapon buttons use (t, a, 0).
    /// </summary>
    static BotaoIndex Indice(GameObject g, int tipo, int arma, int upgrade)
    {
        BotaoIndex b = g.AddComponent<BotaoIndex>();
        b.armaTipo = tipo;
        b.arma = arma;
        b.upgrade = upgrade;
        return b;
    }

    public static UIUpgradeMenu Construir(Transform canvas, Prefabs p, Leitor leitor)
    {
        GameObject raiz = Painel("UpgradeMenu", canvas);
        UIUpgradeMenu menu = raiz.AddComponent<UIUpgradeMenu>();
        menu.SFXAbrir = Som("abrirMenu");

        // Upgrades: icons, buy buttons, level labels (children 0 to 2), then the level-up marks.
        GameObject upgrades = Painel("Upgrades", raiz.transform);
        GameObject icones = Painel("Icones", upgrades.transform);
        GameObject comprar = Painel("Comprar", upgrades.transform);
        GameObject niveis = Painel("Niveis", upgrades.transform);
        GameObject levelup = Painel("levelup", upgrades.transform);
        // Five rows, with j from 0 to 4, each add one child to each of the four panels. For
        // example, child 3 of Comprar, of Niveis and of levelup all belong to upgrade 3. Both the
        // icon and the buy button carry the index (0, 0, j).
        for (int j = 0; j < 5; j++)
        {
            Indice(Botao("icone" + j, icones.transform).gameObject, 0, 0, j);
            Button compra = Botao("comprar" + j, comprar.transform);
            Indice(compra.gameObject, 0, 0, j);
            Texto("Text", compra.transform);
            Texto("nivel" + j, niveis.transform);
            Painel("marca" + j, levelup.transform);
        }

        // Armas: one panel per weapon type; its weapon buttons come first.
        GameObject armas = Painel("Armas", raiz.transform);
        for (int t = 0; t < 6; t++)
        {
            GameObject tipo = Painel("Tipo" + t, armas.transform);
            for (int a = 0; a < armasPorTipo[t]; a++)
            {
                Button arma = Botao("arma" + a, tipo.transform);
                Indice(arma.gameObject, t, a, 0);
                Imagem("quadro", arma.transform);
            }
            Texto("titulo", tipo.transform);
            if (t == 2)
            {
                // The weapon buttons are the first children of the type panel, and type 2 has five
                // of them, so child 4 is arma4 and this panel nests under that button. The titulo
                // text, made after the loop, is child 5. With fewer than five buttons, GetChild(4)
                // would pick titulo or throw.
                GameObject geral = Painel("upgrades", tipo.transform.GetChild(4));
                Texto("titulo", geral.transform);
                Button deploy = Botao("deploy", tipo.transform);
                Texto("deploy", deploy.transform);
            }
            if (t == 5)
            {
                // Only type 5 gets a price panel, holding the three texts preco0 to preco2.
                GameObject precos = Painel("precos", tipo.transform);
                for (int j = 0; j < 3; j++) Texto("preco" + j, precos.transform);
            }
        }

        GameObject info = Painel("infoAdv", raiz.transform);
        Imagem("icone", info.transform);
        foreach (string nome in new string[] { "nome", "descricao", "tipo", "descricaoUpgrade" })
            Texto("text", Painel(nome, info.transform).transform);
        // Unlike the four labels above, each of these labels is itself a text that holds a nested
        // text, so Texto is called twice.
        foreach (string nome in new string[] { "bonusPorLevel", "valorInicial" })
            Texto("text", Texto(nome, info.transform).transform);

        GameObject pausa = Painel("MenuPause", raiz.transform);
        leitor.Ler(Texto("Titulo", pausa.transform), "pause menu");
        Texto("text", Painel("Opcoes", pausa.transform).transform);
        Texto("text", Painel("Controles", pausa.transform).transform);
        Texto("text", Botao("Sair", pausa.transform).transform);
        menu.menuPause = pausa;

        // This call fills menuArcadeClassico, menuArcadeClassicoArmas and menuArcadeClassicoStats
        // on menu.
        ArcadeClassico(raiz.transform, menu);

        menu.mudarVisualNave = Painel("MudarVisualNave", raiz.transform);
        Texto("titulo", menu.mudarVisualNave.transform);
        menu.mudarVisualNaveBotaoEsquerda = Botao("esquerda", menu.mudarVisualNave.transform).gameObject;
        menu.mudarVisualNaveBotaoDireita = Botao("direita", menu.mudarVisualNave.transform).gameObject;
        menu.mudarVisualNaveSelecionada = Imagem("selecionada", menu.mudarVisualNave.transform).gameObject;
        menu.mudarVisualNaveTroca = Imagem("troca", menu.mudarVisualNave.transform).gameObject;

        menu.botaoReset = Botao("Reset", raiz.transform).gameObject;
        Texto("text", menu.botaoReset.transform);
        Texto("qtd", menu.botaoReset.transform);

        menu.menuPauseControles = Painel("Controles", raiz.transform);
        GameObject controles = Painel("controles", menu.menuPauseControles.transform);
        GameObject xbox = Painel("xbox", controles.transform);
        Botoes(Painel("Botoes", xbox.transform), "A", "X", "B", "Y");
        Botoes(Painel("Bumpers", xbox.transform), "RB", "RT", "LB", "LT", "Start");
        Botoes(Painel("Analogicos", xbox.transform), "DirectionalPad", "AnalogicoR", "AnalogicoL");
        GameObject teclado = Painel("Keyboard", controles.transform);
        Botoes(teclado, "ESC", "CTRL", "ALT", "Espaco", "F", "Shift");
        Texto("text", Painel("Setas", teclado.transform).transform);

        menu.menuOpcoes = Painel("MenuOpcoes", raiz.transform);
        menu.menuOpcoes.AddComponent<MenuOpcoes>();
        Texto("Titulo", Painel("janela", menu.menuOpcoes.transform).transform);
        menu.menuOpcoesLinhas = Painel("Linhas", menu.menuOpcoes.transform);
        for (int i = 0; i < 6; i++) Texto("text", Painel("linha" + i, menu.menuOpcoesLinhas.transform).transform);

        menu.TextoInfo = Painel("TextoInfo", raiz.transform);
        menu.quadroWave = Prefab("QuadroWave", CamadaUI);
        menu.quadroWave.AddComponent<RectTransform>();
        menu.quadroWave.AddComponent<ParticleSystem>();
        menu.levelUpAnim = Prefab("LevelUpAnim");
        menu.repairAnim = Prefab("RepairAnim").AddComponent<ParticleSystem>();
        menu.comprarDroneAnim = Prefab("ComprarDroneAnim").AddComponent<ParticleSystem>();
        menu.pacoteDrone = Prefab("PacoteDrone");
        menu.habildiadeAux = Prefab("HabilidadeAux").AddComponent<HabilidadeAux>();
        menu.levelUpSFX = Som("levelUp");
        menu.selecionarArmaSFX = Som("selecionarArma");
        menu.droneDeploySFX = Som("droneDeploy");
        menu.proximoBotaoSFX = Som("proximoBotao");
        menu.erroSFX = Som("erro");
        menu.trancado = Arte("trancado");

        // There are 25 sprite sets of five sprites each. i / 5 and i % 5 give the two digits of
        // both the name and the field, so i = 7 loads "upgrade12_" into imagens12, and i = 24
        // loads "upgrade44_" into imagens44.
        Sprite[][] imagens = new Sprite[25][];
        for (int i = 0; i < 25; i++) imagens[i] = Artes("upgrade" + (i / 5) + (i % 5) + "_", 5);
        menu.imagens00 = imagens[0]; menu.imagens01 = imagens[1]; menu.imagens02 = imagens[2]; menu.imagens03 = imagens[3]; menu.imagens04 = imagens[4];
        menu.imagens10 = imagens[5]; menu.imagens11 = imagens[6]; menu.imagens12 = imagens[7]; menu.imagens13 = imagens[8]; menu.imagens14 = imagens[9];
        menu.imagens20 = imagens[10]; menu.imagens21 = imagens[11]; menu.imagens22 = imagens[12]; menu.imagens23 = imagens[13]; menu.imagens24 = imagens[14];
        menu.imagens30 = imagens[15]; menu.imagens31 = imagens[16]; menu.imagens32 = imagens[17]; menu.imagens33 = imagens[18]; menu.imagens34 = imagens[19];
        menu.imagens40 = imagens[20]; menu.imagens41 = imagens[21]; menu.imagens42 = imagens[22]; menu.imagens43 = imagens[23]; menu.imagens44 = imagens[24];
        return menu;
    }

    /// <summary>
    /// Makes one panel per name under pai, each with a single text child; this is used for the
    /// controller and keyboard legends.
    /// </summary>
    static void Botoes(GameObject pai, params string[] nomes)
    {
        foreach (string nome in nomes) Texto("text", Painel(nome, pai.transform).transform);
    }

    /// <summary>
    /// Builds the classic level-up panels under the menu root. There are four equipped-weapon
    /// buttons, each with a row of five upgrade buttons, then three rows of five stat images, and
    /// finally a consumables panel and a level text.
    /// </summary>
    static void ArcadeClassico(Transform raiz, UIUpgradeMenu menu)
    {
        GameObject arcade = Painel("arcadeClassico", raiz, false);
        menu.menuArcadeClassico = arcade;

        menu.menuArcadeClassicoArmas = Painel("arcadeClassicoArmas", arcade.transform);
        GameObject equipadas = Painel("ArmasEquipadas", menu.menuArcadeClassicoArmas.transform);
        GameObject ups = Painel("Upgrades", menu.menuArcadeClassicoArmas.transform);
        for (int i = 0; i < 4; i++)
        {
            // Every equipped-weapon button carries (0, 0, 0), so the index alone does not separate
            // them.
            Indice(Botao("arma" + i, equipadas.transform).gameObject, 0, 0, 0);
            GameObject linha = Painel("linha" + i, ups.transform);
            for (int j = 0; j < 5; j++)
            {
                Button up = Botao("upgrade" + j, linha.transform);
                // For rows i = 0 to 3, the buttons are indexed with weapon types 0, 1, 2 and 4, so
                // type 3 gets no row and row 3 uses type 4. The upgrade number is the column j.
                Indice(up.gameObject, new int[] { 0, 1, 2, 4 }[i], 0, j);
                Imagem("moldura", up.transform);
                Texto("nivel", up.transform);
            }
        }

        menu.menuArcadeClassicoStats = Painel("arcadeClassicoStats", arcade.transform, false);
        GameObject stats = Painel("Upgrades", menu.menuArcadeClassicoStats.transform);
        for (int i = 0; i < 3; i++)
        {
            GameObject linha = Painel("linha" + i, stats.transform);
            for (int j = 0; j < 5; j++)
            {
                // The stat cells are plain images without a BotaoIndex, unlike the buttons in the
                // weapon rows.
                GameObject up = Imagem("upgrade" + j, linha.transform).gameObject;
                Imagem("moldura", up.transform);
                Texto("nivel", up.transform);
            }
        }

        Painel("Consumiveis", arcade.transform);
        Texto("Level", arcade.transform);
    }

    /// <summary>
    /// Builds the ship selection panel and fills the UISelecionarNave fields with its texts and
    /// images, five emblem sprites and the selection music. It registers six of the texts with
    /// leitor, under labels for the output.
    /// </summary>
    public static UISelecionarNave SelecionarNave(Transform canvas, Leitor leitor)
    {
        GameObject g = Painel("SelecionarNave", canvas);
        UISelecionarNave s = g.AddComponent<UISelecionarNave>();
        s.Titulo = Texto("Titulo", g.transform);
        s.menuEscolha = Painel("menuEscolha", g.transform);
        s.descricao = Texto("descricao", s.menuEscolha.transform);
        s.nomeNave = Texto("nomeNave", s.menuEscolha.transform);
        s.modelo = Imagem("modelo", s.menuEscolha.transform);
        s.armas = new Image[4];
        for (int i = 0; i < 4; i++) s.armas[i] = Imagem("arma" + i, s.menuEscolha.transform);
        s.resistencia = Texto("resistencia", s.menuEscolha.transform);
        s.energia = Texto("energia", s.menuEscolha.transform);
        s.habilidadeExtra = Texto("habilidadeExtra", s.menuEscolha.transform);
        s.fabricanteTexto = Texto("fabricante", s.menuEscolha.transform);
        s.emblema = Imagem("emblema", s.menuEscolha.transform);
        s.emblemas = Artes("emblema", 5);
        s.musica = Som("musicaSelecao", 60);
        Botao("direita", g.transform);
        Botao("esquerda", g.transform);
        leitor.Ler(s.Titulo, "ship selection");
        leitor.Ler(s.nomeNave, "ship");
        leitor.Ler(s.habilidadeExtra, "ship abilities");
        leitor.Ler(s.descricao, "ship story");
        leitor.Ler(s.resistencia, "ship armour");
        leitor.Ler(s.energia, "ship energy");
        // Leitor skips texts whose object is inactive in the hierarchy, so the selection texts
        // print only after this panel is activated.
        g.SetActive(false);
        return s;
    }
}
