using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound: the scene music on the camera's loop source, sound effects on its once
/// source (or on the choose screen's dog), each only while switched on in the options.
/// </summary>
public class SoundManager {

	private static SoundManager _i;
	public static SoundManager Instance { get { if (_i == null) _i = new SoundManager(); return _i; } }

	private AudioSource loopSrc;
	private AudioSource onceSrc;
	private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>The source of the dog shown on the choose screen; its sounds play there.</summary>
	public AudioSource IAudioSource;

	/// <summary>The click of a button.</summary>
	public static void ClickBtn() {
		Instance.PlaySound("click_btn", false);
	}

	/// <summary>The scene camera's sources: loop for music, once for effects.</summary>
	public void SetCamSrc(AudioSource loop, AudioSource once) {
		loopSrc = loop;
		onceSrc = once;
	}

	/// <summary>Sets the music (day or night); plays it when isPlay.</summary>
	public void ChgMusic(AudioClip clip, bool isPlay) {
		if (loopSrc == null) return;
		if (loopSrc.clip != clip) {
			loopSrc.Stop();
			loopSrc.clip = clip;
		}
		loopSrc.loop = true;
		if (isPlay) PlayMusic();
	}

	/// <summary>Plays the music when music is on and it is not already playing.</summary>
	public void PlayMusic() {
		if (!Constants.isMusicOn || loopSrc == null || loopSrc.clip == null) return;
		if (!loopSrc.isPlaying) loopSrc.Play();
	}

	public void StopMusic() {
		if (loopSrc != null) loopSrc.Stop();
	}

	/// <summary>Plays the effect Sound/name; on the choose screen's dog when onDog and it is there.</summary>
	public void PlaySound(string name, bool onDog) {
		PlaySound(Clip(name), onDog);
	}
	public void PlaySound(string name) {
		PlaySound(name, true);
	}
	public void PlaySound(AudioClip clip, bool onDog) {
		if (!Constants.isEffectOn || clip == null) return;
		AudioSource src = onDog && IAudioSource != null ? IAudioSource : EffectSrc();
		if (src != null) src.PlayOneShot(clip);
	}

	/// <summary>Stops what the choose screen's dog is playing.</summary>
	public void StopChooseAiSound() {
		if (IAudioSource != null) IAudioSource.Stop();
	}

	// the camera's once source, or one on the global object while no scene camera has given one
	private AudioSource EffectSrc() {
		if (onceSrc != null) return onceSrc;
		return Global.i != null ? Global.i.GetComponent<AudioSource>() : null;
	}

	private AudioClip Clip(string name) {
		if (CommonUtils.IsEmpty(name)) return null;
		AudioClip clip;
		if (!clips.TryGetValue(name, out clip) || clip == null) {
			clip = Store.i.GetRes<AudioClip>("Sound/" + name);
			clips[name] = clip;
		}
		return clip;
	}

} // SoundManager
