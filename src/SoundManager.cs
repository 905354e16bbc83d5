/*
 * Plays named clips from two pools of AudioSources held by one persistent singleton. Clips named
 * with "music_" or "loop_" use the loop pool and all others the one-shot pool. Update sorts clips
 * queued in toLoad into the lists and allocates the pools once updateSounds is set, so that must
 * happen, or the arrays be filled some other way, before anything plays. Playing takes a free
 * source from the matching pool, while stop, pause and resume find a source by the name of its
 * current clip. Fade coroutines are kept per source in fades so StopSound can cancel them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Sound {
	
	public AudioClip clip;
	public bool loop;
	/// <summary>
	/// Applied to the source each time the sound starts.
	/// </summary>
	public float volume = 1;
}

public class SoundManager : MonoBehaviour {
	
	public List<AudioClip>  toLoad;
	public bool                     updateSounds = false;
	public List<Sound>              listLoop;
	public List<Sound>              listOneShot;
	public bool                     noSound = false;
	public bool                     noMusic = false;
	public AudioSource[]    audioSourcesLoop;
	public AudioSource[]    audioSourcesOneShot;
	public int              MAX_SOUND_ONESHOT;
	
	
	/// <summary>
	/// Clip names, not sources, paused by this class; setPause only resumes names found here.
	/// </summary>
	private List<string> paused = new List<string>();
	/// <summary>
	/// Most recent fade started on each source.
	/// </summary>
	private Dictionary<AudioSource, Coroutine> fades = new Dictionary<AudioSource, Coroutine>();
	
	private SoundManager (){
		
	}
	
	private static SoundManager _instance;
	
	private void Update() {
		if (updateSounds) {
			
			foreach (AudioClip clip in this.toLoad) {
				// The name prefix chooses the list, and a clip already in it is not added twice.
				List<Sound> liste = this.isLoop (clip.name) ? this.listLoop : this.listOneShot;
				if (liste.Find (delegate (Sound x){ return x.clip  == clip; }) == null) {
					Sound tmp = new Sound ();
					tmp.clip = clip;
					tmp.loop = this.isLoop (clip.name);
					liste.Add (tmp);
				}
			}
			
			// The new arrays get one loop source per loop sound and MAX_SOUND_ONESHOT one-shot
			// sources, all added to this GameObject; sources from an earlier pass stay on the
			// object but leave the arrays.
			this.audioSourcesLoop = new AudioSource[this.listLoop.Count];
			for (int i = 0; i < this.listLoop.Count; ++i) {
				AudioSource source = this.gameObject.AddComponent<AudioSource>();
				this.audioSourcesLoop [i] = source;
			}
			
			
			this.audioSourcesOneShot = new AudioSource[this.MAX_SOUND_ONESHOT];
			for (int i = 0; i < this.MAX_SOUND_ONESHOT; ++i) {
				AudioSource source = this.gameObject.AddComponent<AudioSource>();
				this.audioSourcesOneShot [i] = source;
			}
			
			this.updateSounds = false;
			this.toLoad.Clear ();
			
			this.paused.Clear();
		}
	}
	
	private bool isLoop (string name) {
		return name.StartsWith ("music_") || name.StartsWith ("loop_");
	}
	
	public static SoundManager Instance {
		get {
			return _instance;
		}
	}
	
	private void Awake () {
		if (_instance != null && _instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		}
		else {
			_instance = this; 
		}
		// Keeps the GameObject alive across scene loads.
		DontDestroyOnLoad(Instance);
	}
	
	/// <summary>
	/// Returns the first entry in the list chosen by prefix whose clip has exactly this name, or
	/// null; entries without a clip are skipped.
	/// </summary>
	private Sound getSound (string soundName) {
		Sound sound = null;
		if (this.isLoop (soundName)) {
			for (int i = 0; i < this.listLoop.Count; ++i) {
				if (this.listLoop [i].clip == null) continue;
				if (soundName.Equals (this.listLoop [i].clip.name)) {
					sound = this.listLoop [i];
					break;
				}
			}
			
		} else {
			for (int i = 0; i < this.listOneShot.Count; ++i) {
				if (this.listOneShot [i].clip == null) continue;
				if (soundName.Equals (this.listOneShot [i].clip.name)) {
					sound = this.listOneShot [i];
					break;
				}
			}
		}
		return sound;
	}
	
	private AudioSource getAudioSource (string soundName) {
		return getAudioSource(soundName, false);
	}
	
	/// <summary>
	/// With isPlaying true, only a playing source matches, so this returns the first playing one.
	/// Otherwise it returns the first source whose current clip has this name, playing or not. Null
	/// when there is none.
	/// </summary>
	private AudioSource getAudioSource (string soundName, bool isPlaying) {
		AudioSource source = null;
		if (this.isLoop (soundName)) {
			for (int i = 0; i < this.audioSourcesLoop.Length; ++i) {
				if (this.audioSourcesLoop [i].clip == null) continue;
				if (this.audioSourcesLoop [i].clip.name.Equals (soundName)) {
					if (isPlaying && !this.audioSourcesLoop [i].isPlaying){continue;}
					source = this.audioSourcesLoop [i];
					break;
				}
			}	
		} else {
			for (int i = 0; i < this.audioSourcesOneShot.Length; ++i) {
				if (this.audioSourcesOneShot [i].clip == null) continue;
				if (this.audioSourcesOneShot [i].clip.name.Equals (soundName)) {
					if (isPlaying && !this.audioSourcesOneShot [i].isPlaying){continue;}
					source = this.audioSourcesOneShot [i];
					break;
				}
			}	
		}
		return source;
	}
	
	public void PlaySound (string soundName) {
		// Gated by the sound setting and noSound.
		if (!PrefManager.soundEnabled || this.noSound) return;
		Sound sound = this.getSound (soundName);
		
		if (sound == null) {
			Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
			return;
		}
		this.playSound (sound.clip, sound.volume, sound.loop);
		// Starting afresh clears any paused mark for this name.
		this.removePaused(soundName);
	}
	
	public void PlaySound (string soundName, float delay){
		if (!PrefManager.soundEnabled || this.noSound) return;
		
		// Settings are checked here and again in PlaySound when the delay ends; StopAllCoroutines
		// on this component cancels pending plays.
		this.StartCoroutine(PlaySoundDelay(soundName, delay));
	}
	
	private IEnumerator PlaySoundDelay (string soundName, float delay){
		yield return new WaitForSeconds(delay);
		PlaySound(soundName);
	}
	
	public void PlayMusic (string musicName) {
		if (!PrefManager.musicEnabled || this.noMusic) return;
		
		// Checks the first source holding this clip, so calling again while it plays does not
		// restart it.
		if (this.isMusicPlaying(musicName)) return;
		
		Sound music = this.getSound (musicName);
		
		if (music == null) {
			Debug.LogWarning("MAUVAIS NOM DE FICHIER MUSIQUE : " + musicName);
			return;
		}
		this.playSound (music.clip, music.volume, music.loop);
		this.removePaused(musicName);
	}
	
	public void PlayMusic (string musicName, float delay){
		if (!PrefManager.musicEnabled || this.noMusic) return;
		
		// PlayMusic repeats both checks when the delay ends.
		if (this.isMusicPlaying(musicName)) return;
		
		this.StartCoroutine(PlayMusicDelay(musicName, delay));
	}
	
	private IEnumerator PlayMusicDelay (string musicName, float delay){
		yield return new WaitForSeconds(delay);
		PlayMusic(musicName);
	}
	
	/// <summary>
	/// Plays on an AudioSource of obj instead of the pools, and ignores the sound settings.
	/// </summary>
	public void PlaySoundPositional (string soundName, GameObject obj) {
		Sound sound = this.getSound (soundName);
		
		if (sound == null) {
			Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
			return;
		}
		
		AudioSource source = obj.GetComponent<AudioSource>();
		
		// GetComponent returns the first source on obj, so if that source holds another clip, a
		// new one is added on every call.
		if (source == null || source.clip == null || !source.clip.name.Equals(soundName)) {
			source = obj.AddComponent<AudioSource>();
			source.clip = sound.clip;
			source.loop = sound.loop;
			source.volume = sound.volume;
			source.Play();
		}
		else {
			source.Play();
		}
		this.removePaused(soundName);
		
	}
	
	
	/// <summary>
	/// Takes the first source in the pool that is not playing. The do-while reads index 0 before
	/// any check, so the pool must not be empty.
	/// </summary>
	private void playSound (AudioClip clip, float volume, bool loop) {
		AudioSource source = null;
		int i = 0;
		if (loop) {
			do {
				if (!this.audioSourcesLoop [i].isPlaying) {
					source = this.audioSourcesLoop [i];
				} else {
					++i;
				}	
			} while (source == null && i < this.audioSourcesLoop.Length);
			// i only reaches the length when every source was busy; with three busy sources it
			// ends at 3, and one of 0–2 is taken over at random and its clip replaced.
			if (i >= this.audioSourcesLoop.Length) {
				source = this.audioSourcesLoop [UnityEngine.Random.Range (0, this.audioSourcesLoop.Length)];
			}
			
			} else {
				do {
					if (!this.audioSourcesOneShot [i].isPlaying) {
						source = this.audioSourcesOneShot [i];
					} else {
						++i;
					}
				} while (source == null && i < this.audioSourcesOneShot.Length);
				if (i >= this.audioSourcesOneShot.Length) {
					source = this.audioSourcesOneShot [UnityEngine.Random.Range (0, this.audioSourcesOneShot.Length)];
				}
			}
			
			source.clip = clip;
			source.volume = volume;
			source.loop = loop;
			
			source.Play();
			// Centers the panning after the clip starts.
			source.panStereo = 0f;
	}
	
	public void StopSound (string soundName) {
		// Only a playing source is found, and a paused AudioSource does not report isPlaying, so a
		// paused sound is not stopped here.
		AudioSource source = this.getAudioSource (soundName, true);
		
		if (source == null) return;
		// Cancels a running fade so it cannot change the volume or stop the source later.
		if (this.fades.ContainsKey(source)) this.StopCoroutine(this.fades[source]);
		source.Stop();
		this.removePaused(soundName);
	}
	
	public bool isMusicPlaying (string musicName) {
		AudioSource source = this.getAudioSource (musicName);
		
		if (source == null) return false;
		
		return source.isPlaying;
	}
	
	public void PlaySoundFadeIn (string soundName, float fadeIn) {
		Sound sound = this.getSound (soundName);
		
		if (sound == null) {
			Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
			return;
		}
		
		// No sound-setting gate here; the source looked up below is the first one holding this
		// clip.
		this.playSound (sound.clip, sound.volume, sound.loop);
		this.removePaused(soundName);
		
		AudioSource source = this.getAudioSource (soundName);
		if (source == null) {
			Debug.LogWarning("MAUVAIS NOM DE FICHIER SON : " + soundName);
			return;
		}
		
		// Stored so StopSound can cancel it.
		this.fades[source] = this.StartCoroutine (this.fadeInSound (source, fadeIn));
		
	}
	
	public IEnumerator fadeInSound (AudioSource source, float duration) {
		
		if (Utils.Timer.paused)yield return 0;
		
		// finishVolume is the volume playSound just applied, and the ramp rises linearly from 0:
		// volume 0.8 over 2 s is 0.2 after 0.5 s. The loop ends before percent reaches 1, so the
		// last line sets the exact target; a duration of 0 or less skips the ramp.
		float finishVolume = source.volume;
		float startTime = Utils.Timer.getTime();
		
		while (Utils.Timer.getTime() - startTime < duration) {
			
			// While Utils.Timer reports paused, one extra frame is yielded before the step.
			if (Utils.Timer.paused)yield return 0;
			
			float percent = (Utils.Timer.getTime() - startTime)/duration;
			source.volume = percent * finishVolume;
			yield return null;
		}
		source.volume = finishVolume;
	}
	
	public void StopSoundFadeOut(string soundName, float duration) {
		AudioSource source = this.getAudioSource (soundName, true);
		if (source == null) return;
		if (!source.isPlaying) return;
		
		this.removePaused(soundName);
		
		this.fades[source] = this.StartCoroutine(this.fadeOutSound (source, duration));
	}
	
	private IEnumerator fadeOutSound (AudioSource source, float duration) {
		
		float startVolume = source.volume;
		float startTime = Utils.Timer.getTime();
		
		while (Utils.Timer.getTime() - startTime < duration) {
			
			if (Utils.Timer.paused)yield return 0;
			
			float percent = (Utils.Timer.getTime() - startTime)/duration;
			// Falls from startVolume toward 0 and then stops; the low volume stays on the source
			// until playSound sets it again on next use.
			source.volume = (1 - percent) * startVolume;
			yield return null;
		}
		source.Stop();
	}
	
	public void PauseSound (string soundName) {
		// The public pause and resume calls are gated by the matching setting, and the private
		// helpers do the work.
		if (!PrefManager.soundEnabled || this.noSound) return;
		this.pauseSound(soundName);
	}
	
	public void ResumeSound (string soundName) {
		if (!PrefManager.soundEnabled || this.noSound) return;
		this.resumeSound(soundName);
	}
	
	public void PauseMusic (string musicName) {
		if (!PrefManager.musicEnabled || this.noMusic) return;
		this.pauseSound(musicName);
	}
	
	public void ResumeMusic (string musicName) {
		if (!PrefManager.musicEnabled || this.noMusic) return;
		this.resumeSound(musicName);
	}
	
	private void pauseSound(string soundName) {
		// Pauses the first playing source holding the clip and marks its name as paused.
		AudioSource source = this.getAudioSource (soundName, true);
		
		if (source == null || !source.isPlaying) return;
		
		source.Pause();
		
		this.addPaused(soundName);
	}
	
	private void resumeSound(string soundName) {
		// Takes the first source holding the clip, playing or not, and starts it only if it is not
		// playing.
		AudioSource source = this.getAudioSource (soundName);
		
		if (source == null || source.isPlaying) return;
		
		source.Play();
		
		this.removePaused(soundName);
	}
	
	public void Pause() {
		this.setPause(true);
	}
	
	
	public void Resume() {
		this.setPause(false);
	}
	
	/// <summary>
	/// Pausing records the clip name of every playing source, and resuming plays each source whose
	/// name is recorded and then removes the name. A second source holding the same clip is
	/// therefore not resumed. One-shots follow the sound setting and loops the music setting.
	/// </summary>
	private void setPause(bool pause) {
		if (PrefManager.soundEnabled && !this.noSound) {
			foreach (AudioSource source in this.audioSourcesOneShot) {
				if (source == null || source.clip == null) continue;
				if (pause && source.isPlaying) {
					source.Pause();
					this.addPaused(source.clip.name);
					continue;
				}
				if (!pause && this.isPaused(source.clip.name)) {
					source.Play();
					this.removePaused(source.clip.name);
					continue;
				}
			}		
		}
		if (PrefManager.musicEnabled && !noMusic) {
			foreach (AudioSource source in this.audioSourcesLoop) {
				if (source == null || source.clip == null) continue;
				if (pause && source.isPlaying) {
					source.Pause();
					this.addPaused(source.clip.name);
					continue;
				}
				if (!pause && this.isPaused(source.clip.name)) {
					source.Play();
					this.removePaused(source.clip.name);
					continue;
				}
			}		
		}
	}
	
	/// <summary>
	/// Names are kept unique.
	/// </summary>
	private void addPaused(string soundName) {
		if (this.paused.Contains(soundName))return;
		this.paused.Add(soundName);
	}
	
	private void removePaused(string soundName) {
		if (!this.paused.Contains(soundName))return;
		this.paused.RemoveAt(this.paused.IndexOf(soundName));
	}
	
	private void clearPaused() {
		this.paused.Clear();
	}
	
	private bool isPaused(string soundName) {
		return this.paused.Contains(soundName);
	}
}
