using Assets.Plugins.Smart2DWaypoints.Scripts;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for scripted stages. A subclass overrides spawn() to run its waves, and uses onHold to
/// pause between them until every held enemy is gone.
/// </summary>
public class Level : MonoBehaviour
{
    public AudioClip musica;

    [HideInInspector]
    public bool onHold;
    [HideInInspector]
    public bool tocarMusica = true;
    public float musicaVolume = 1;
    public Background backgroundPrefab;

    [HideInInspector]
    public Background background;


    /// <summary>
    /// utilizado para decidir se sera bonificado alguma recompensa no final do level
    /// </summary>

    public int bonusClearFase;

    [HideInInspector]
    public int checkpointNum;//utilizado para carregar checkpoints no começo da fase

    [HideInInspector]
    public IEnumerator R_spawn;//utilizado para ativar e desativar a corotina de spawnar uma certa entidade

    IEnumerator R_esperarSec;


    /// <summary>
    /// Enemies the stage is waiting on. onHold stays true while this list is non-empty, unless
    /// esperarSec clears it.
    /// </summary>
    List<Inimigo> inimigosHolded = new List<Inimigo>();
  
    public void initLevel()//funcoes basicas para iniciar um level iniciado
    {
        //inicia o background de cada level, cada background tem p/ si preparado algum script especifico para animar/efeitos especiais do lvl
        if (this.backgroundPrefab != null)
        {
            // The background is parented to the level, so it is destroyed with it. z = 110 puts it
            // far behind the gameplay plane.
            background = Instantiate(this.backgroundPrefab, this.transform);
            background.transform.localPosition = new Vector3(0, 0,  110);
        }


    }

    /// <summary>
    /// Spawns at the first child of route rota in GM.instance.rotas and sends the enemy along that
    /// route once (LoopType.None). Physics is switched to kinematic so the mover controls position,
    /// not forces.
    /// </summary>
    public Inimigo InstantiateRota(Inimigo tipoInimigo, int rota, float velocidade = 10, bool colocarEmHold = true)//instancia para seguir certas rotas setada no level
    {
        var novoInimigo = instanciarInimigo(tipoInimigo, GM.instance.rotas[rota].transform.GetChild(0).transform.position, colocarEmHold);
        novoInimigo.GetComponent<Rigidbody2D>().isKinematic = true;
        novoInimigo.gameObject.AddComponent<WaypointsMover>();
        novoInimigo.GetComponent<WaypointsMover>().Speed = velocidade;
        novoInimigo.GetComponent<WaypointsMover>().LoopType = LoopType.None;
        novoInimigo.GetComponent<WaypointsMover>().IsAlignToDirection = true;
        novoInimigo.GetComponent<WaypointsMover>().Go(GM.instance.rotas[rota]);
        // Rotates the aligned sprite by 270 degrees so its facing matches the direction of travel.
        novoInimigo.GetComponent<WaypointsMover>().RotationOffset = 270;

        return novoInimigo;
    }

    /// <summary>
    /// Overridden by each stage. The base version finishes after one frame.
    /// </summary>
    public virtual IEnumerator spawn()
    {
        yield return new WaitForSeconds(0f); 
    }


    /// <summary>
    /// funcao que recebe o objeto no parametro e guarda uma lista, ativa o hold para aguardar que os inimigos acabem, como o waypoint segue dois rigibodys tambem sao instanciados inimigos que nao tem interacao fisica isso para nao ficar travado a fase pois o jogador nao consegue destruir eles
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="adicionar"></param>
    public void HoldInimigos(Inimigo obj, bool adicionar)
    {
        // A duplicate add is ignored, so one enemy counts once and needs only one removal.
        if (adicionar)
        {
            if (inimigosHolded.Contains(obj) == false)
            {
                inimigosHolded.Add(obj);
                onHold = true;
            }

        }
        else
        {
            inimigosHolded.Remove(obj);

            // Removing an enemy that is not in the list still runs this check, so an empty list
            // always releases the hold.
            if (inimigosHolded.Count <= 0)
            {
                onHold = false;
            }
        }
            
    }

    public Inimigo instanciarInimigo(Inimigo inimigo, Vector2 posicao, bool colocarEmHold = true)//adiciona na list de inimigos e gera um hold automatico
    {
        var novoInimigo = Instantiate(inimigo, posicao, Quaternion.identity);
        if (colocarEmHold)
            HoldInimigos(novoInimigo, true);
        return novoInimigo;
    }

    /// <summary>
    /// Saves with the new number, so a reload starts the stage from the matching block in spawn().
    /// </summary>
    public void criarCheckpoint(int novoCheckpointNum)
    {
        GM.instance.checkpointLoad = novoCheckpointNum;
        checkpointNum = novoCheckpointNum;
        GM.instance.SaveGame();

    }

    /// <summary>
    /// Waits for the current wave to clear first. The checkpoint obstacle is held, so the second
    /// wait lasts until it is collected or destroyed.
    /// </summary>
    public IEnumerator checkpoint(int checkpointNum, int dinheiro, int vida)//coroutina que cria um checkpoint no level, o checkpoint tambem possui hold de fase
    {
        yield return new WaitWhile(()=> onHold);
        var checkpoint = instanciarInimigo(GM.instance.obstaculoCheckpoint, new Vector2(0, 18), true).GetComponent<ObstaculoCheckpoint>();
        checkpoint.checkpointNum = checkpointNum;
        checkpoint.dropDinheiroQtd = dinheiro;
        checkpoint.dropVida = vida;
        yield return new WaitWhile(() => onHold);

        



        
    }

    /// <summary>
    /// Fades the music out, shows the warning, then starts the boss music. The waits add up to 10
    /// seconds: 2 + 4 + 4.
    /// </summary>
    public IEnumerator iniciarBossFight(string legendaWarning = "", bool iniciarMusicaBoss = true)//efeito de inicio de uma luta de boss, aguarda 10 seg deltaTime
    {
        yield return new WaitForSeconds(2);
        SFX.instance.tocarMusica(null, 1, 3.5f);
        VFX.instance.MostrarWarning(6, legendaWarning);
        yield return new WaitForSeconds(4);
        if (iniciarMusicaBoss) SFX.instance.tocarMusica(SFX.instance.musicaBoss, 0.5f);
        yield return new WaitForSeconds(4);
    }

    //inicia o timer e corrota, ou aguarda que os inimigos tenham sido destruidos
    public IEnumerator holdOuSec(float tempo)
    {
        R_esperarSec = esperarSec(tempo);
        StartCoroutine(R_esperarSec);
        yield return new WaitUntil(() => !onHold);
        if (R_esperarSec != null) StopCoroutine(R_esperarSec);

    }
    //desativa o hold
    public IEnumerator esperarSec(float tempo)
    {
        yield return new WaitForSeconds(tempo);
        inimigosHolded.Clear();
        onHold = false;
    }
}
