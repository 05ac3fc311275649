/*
 * Hands the camera's two audio sources to the SoundManager and picks the day or night clip from
 * Global.i.isDay. Init sets up audio before position. Positioning and movement are empty virtual
 * hooks for subclasses to override.
 */
using UnityEngine;

public class BaseCam : MonoBehaviour {

    public AudioSource loopSrc; // Useful in every scene.
    public AudioSource onceSrc; // Useful in battle.

	public AudioClip dayAudio;
	public AudioClip nightAudio;
	
    public bool srcAct { set { Tool.ActComp(value, loopSrc, onceSrc); } }
	
    public void Init() {
		InitAudio();
		InitPosi();
	}

    private void InitAudio() {
		SoundManager.Instance.SetCamSrc(loopSrc, onceSrc);
		_SwitchMusic(false);
	}
	public void SwitchMusic() {
        // If both clips are the same reference, a day/night change would pick the same clip, so
        // nothing is done.
        if (dayAudio == nightAudio) return;
		_SwitchMusic(true);
	}
	private void _SwitchMusic(bool isPlay) {
		AudioClip au = Global.i.isDay ? dayAudio : nightAudio;
		SoundManager.Instance.ChgMusic(au, isPlay);
	}

	public virtual void InitPosi() {}

	public virtual void MoveX(float delta) {}
	public virtual void MoveX2(float tar) {}
	public virtual void MoveY(float delta) {}
	public virtual void MoveY2(float tar) {}

	public virtual void RevertX() {}
	public virtual void RevertY() {}
	
} // BaseCam
