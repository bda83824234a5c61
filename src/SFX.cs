/*
 * Singleton audio manager that builds its own pools of AudioSource components at startup and hands
 * them out on request. One-shot effects go either to a slot the caller names (tocarSFX) or to the
 * first idle source of a larger pool. Timed loops take an idle looping source, and a coroutine
 * fades it out and stops it. Music uses one dedicated source, driven by a coroutine that plays an
 * intro and then repeats from a loop point. DOTween fades leave a source at zero volume until a
 * later call sets its volume again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SFX : MonoBehaviour {
	/// <summary>
	/// Set by the first SFX to run Start; any later instance destroys its own GameObject.
	/// </summary>
	public static SFX instance = null;

	/// <summary>
	/// Global music multiplier: when a track starts, its source volume becomes the requested volume
	/// times this value.
	/// </summary>
	public float volumeMusica = 1.0f;
	/// <summary>
	/// Last unscaled volume passed to tocarMusica.
	/// </summary>
	public float volumeMusicaOriginal;

	private AudioSource[] audioSources;
	private AudioSource[] audioSourceLoop;
	private AudioSource[] audioSourcesAltaPrioridade;
	public AudioSource audioSourceMusica;

	public AudioClip musicaBoss;
	public AudioClip SFXErro;
	public AudioClip SFXSelecionar;
	public AudioClip SFXProximoBotao;

	IEnumerator tocarMusicaEnum;

	// **** PADRÃO PARA FUNCIONAR *****

	void Start () {

		if(instance == null) {
			instance = this;
		}else if(instance != this) {
			Destroy(gameObject);
		}
		// -------------

		//CRIA OS AUDIO SOURCES DO SFX
		audioSourceLoop = new AudioSource[5];
		// Five looping sources serve tocarSFXLoop, all at the same priority.
		for (int a = 0; a < audioSourceLoop.Length; a++) {
			audioSourceLoop [a] = gameObject.AddComponent<AudioSource> ();
			audioSourceLoop [a].loop = true;
			audioSourceLoop [a].priority = 128;
		}
		audioSources = new AudioSource[10];
		// Ten one-shot slots addressed by index, with priorities 200 to 209, so lower indices are
		// kept first when voices must be culled.
		for (int b = 0; b <  audioSources.Length; b++) {
			audioSources [b] = gameObject.AddComponent<AudioSource> ();
			audioSources [b].loop = false;
			audioSources [b].priority = 200+b; //quanto menor maior a prioridade (max: 0 e min: 256)
		}
		audioSourcesAltaPrioridade = new AudioSource[50];
		// Fifty pooled sources at priorities 10 to 59, ahead of every regular slot.
		for (int c = 0; c <  audioSourcesAltaPrioridade.Length; c++) {
			audioSourcesAltaPrioridade [c] = gameObject.AddComponent<AudioSource> ();
			audioSourcesAltaPrioridade [c].loop = false;
			audioSourcesAltaPrioridade [c].priority = 10+c ; //quanto menor maior a prioridade (max: 0 e min: 256)
		}
		// The music source gets priority 1, above every pooled effect.
		audioSourceMusica = gameObject.AddComponent<AudioSource> ();
		audioSourceMusica.loop = true;
		audioSourceMusica.priority = 1 ; //quanto menor maior a prioridade (max: 0 e min: 256)
		audioSourceMusica.volume = 0.6f;
	}

	// CHAMAR SONS		----------------------
	public void tocarSFX ( AudioClip som, float pitch = 1.0f, float volume = 1.0f, int tipo = 0) {
		//EFETIVO
		if (audioSources[tipo].isPlaying) { audioSources[tipo].Stop ();	} //FORÇAR PARADA
		// The caller picks the slot with tipo (0 to 9), and any sound already in it is cut, so two
		// calls with the same tipo never overlap.
		audioSources[tipo].clip = som;
		audioSources[tipo].volume = volume;
		audioSources[tipo].pitch = pitch;
		// A negative pitch plays backwards, so playback starts 0.01 s before the end; for a 2 s
		// clip, time becomes 1.99.
		if (pitch < 0) { audioSources [tipo].time = (som.length-0.01f); } else{ audioSources [tipo].time = 0;		}
		audioSources[tipo].Play();
	}

	/// <summary>
	/// Takes the first idle source of the fifty; when all are playing, the request is dropped
	/// silently.
	/// </summary>
	public void tocarSFXAltaPrioridade ( AudioClip som, float pitch = 1.0f, float volume = 1.0f) {
		//EFETIVO
		//VERIFICA SE HÁ ALGUM SOM LIVRE
		int livre;
		for (livre = 0; livre < audioSourcesAltaPrioridade.Length; livre++) { if (!audioSourcesAltaPrioridade[livre].isPlaying) {break; }}
		// livre only equals the length when the scan ended without finding an idle source.
		if (livre == audioSourcesAltaPrioridade.Length) { return;}
		audioSourcesAltaPrioridade[livre].pitch = pitch;
		audioSourcesAltaPrioridade[livre].clip = som;
		if (pitch < 0) { audioSourcesAltaPrioridade [livre].time = (som.length-0.01f); } else{ audioSourcesAltaPrioridade [livre].time = 0;		}
		audioSourcesAltaPrioridade[livre].volume = volume;
		audioSourcesAltaPrioridade[livre].Play();
	}

	/// <summary>
	/// Loops a clip for loopTimeTotal seconds on the first idle looping source; a non-positive
	/// duration or a full pool plays nothing.
	/// </summary>
	public void tocarSFXLoop ( AudioClip som, float loopTimeTotal = 1, float pitch = 1.0f, float volume = 1.0f) {
		//EFETIVO
		if (loopTimeTotal <= 0) { return;	}

		//VERIFICA SE HÁ ALGUM SOM LIVRE
		AudioSource sourceLivre = null;
		for (int livre = 0; livre < audioSourceLoop.Length; livre++) { if (audioSourceLoop [livre].isPlaying) {continue; } sourceLivre = audioSourceLoop [livre]; break;}
		if (sourceLivre != null) {
			sourceLivre.clip = som;
			// Volume is set on every call because a previous fade leaves the source at zero.
			sourceLivre.volume = volume;
			sourceLivre.pitch = pitch;
			StartCoroutine (R_tocarSFXLoop (sourceLivre, loopTimeTotal));
		}
	}

	/// <summary>
	/// Plays at full volume for loopTimeTotal minus 0.5 s, then fades to zero over 0.5 s and stops;
	/// with loopTimeTotal 3 the clip plays 2.5 s loud and ends at 3 s.
	/// </summary>
	IEnumerator R_tocarSFXLoop(AudioSource canal, float loopTimeTotal = 0) {
		canal.Play ();
		yield return new WaitForSeconds (loopTimeTotal-0.5f);
		canal.DOFade (0, 0.5f).OnComplete(
			() => {
				canal.Stop ();
			}
		);
		yield return new WaitForSeconds (1);
	}

	/// <summary>
	/// tipo -1 stops all ten slots and 0 to 9 stops one; other negative values do nothing.
	/// </summary>
	public void pararTodosSFX ( int tipo = -1) {
		if (tipo == -1) {
			for ( int i = 0; i < audioSources.Length; i++) {
				audioSources [i].Stop ();
			}
		} else if ( tipo > -1) {
			audioSources [tipo].Stop ();
		}
	}

	/// <summary>
	/// Same rule for the looping sources, with indices 0 to 4.
	/// </summary>
	public void pararTodosSFXLoop (int loop = -1) {
		if (loop == -1) {
			for (int i = 0; i < audioSourceLoop.Length; i++) {
				audioSourceLoop [i].Stop ();
			}
		} else if (loop > -1) {
			audioSourceLoop [loop].Stop ();
		}
	}

	public void pararTodosSFXAltaPrioridade () {
		for (int i = 0; i < audioSourcesAltaPrioridade.Length; i++) {
			audioSourcesAltaPrioridade [i].Stop ();
		}
	}

	/// <summary>
	/// If music is playing, the change waits for a fade-out of fadeTime; a null clip then just
	/// stops it, otherwise the new clip starts. If nothing is playing, a null clip is ignored and a
	/// new clip starts at once.
	/// </summary>
	public void tocarMusica ( AudioClip musicaClip, float volume = 1, float fadeTime = 3, float tempoInicial = 0, float loopTempoInicial = 0) {
		audioSourceMusica.loop = true;
		if (audioSourceMusica.isPlaying) {
			if (musicaClip == null) {
				audioSourceMusica.DOFade (0, fadeTime).OnComplete(
					() => {
						if(tocarMusicaEnum != null) { StopCoroutine (tocarMusicaEnum); }
						audioSourceMusica.Stop ();
					}
				);
			} else {
				audioSourceMusica.DOFade (0, fadeTime).OnComplete(
					() => {
						audioSourceMusica.Stop ();
						audioSourceMusica.clip = musicaClip;
						volumeMusicaOriginal = volume;
						audioSourceMusica.volume = volume * volumeMusica;
						// Stopping the old coroutine first leaves a single driver seeking the
						// music source.
						if(tocarMusicaEnum != null) { StopCoroutine (tocarMusicaEnum); }
						tocarMusicaEnum = R_TocarMusica(tempoInicial, loopTempoInicial);
						StartCoroutine (tocarMusicaEnum);
					}
				);			
			}
		} else {
			if(musicaClip == null) {
			} else {
				audioSourceMusica.clip = musicaClip;
				volumeMusicaOriginal = volume;
				audioSourceMusica.volume = volume * volumeMusica;
				if(tocarMusicaEnum != null) { StopCoroutine (tocarMusicaEnum); }
				tocarMusicaEnum = R_TocarMusica(tempoInicial, loopTempoInicial);
				StartCoroutine (tocarMusicaEnum);
			}
		}
	}

	/// <summary>
	/// Plays from tempoInicial to the end of the clip, then keeps restarting at loopTempoInicial; a
	/// 60 s clip with loopTempoInicial 10 replays its last 50 s each cycle.
	/// </summary>
	IEnumerator R_TocarMusica (float tempoInicial, float loopTempoInicial) {
		
		//tocar musica inicial
		audioSourceMusica.time = tempoInicial;
		audioSourceMusica.Play ();
		yield return new WaitForSeconds (audioSourceMusica.clip.length - tempoInicial);
	
		//tocar loop
		while (true) {
			audioSourceMusica.time = loopTempoInicial;
			audioSourceMusica.Play ();
			yield return new WaitForSeconds (audioSourceMusica.clip.length - loopTempoInicial);
		}
	}
}
