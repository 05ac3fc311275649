using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the animation states of one character (a dog, by its name): each state is played with
/// GameUtils.PlayAnimNotice, so the character is told when it starts and ends, and the state it
/// is in is kept.
/// </summary>
public class AnimationManager {

	private static readonly Dictionary<string, AnimationManager> mgrs = new Dictionary<string, AnimationManager>();

	/// <summary>The manager of the character named name.</summary>
	public static AnimationManager GetInstance(string name) {
		if (name == null) name = string.Empty;
		AnimationManager m;
		if (!mgrs.TryGetValue(name, out m)) {
			m = new AnimationManager();
			mgrs[name] = m;
		}
		return m;
	}

	/// <summary>The state last played.</summary>
	private string nowState = string.Empty;

	private AnimationManager() { }

	/// <summary>Plays target from the state the character is in; false when nothing could play.</summary>
	public bool PlayTargetAnimation(Animation anim, string target) {
		return PlayTargetAnimation(anim, nowState, target);
	}

	/// <summary>Plays target from the state from; false when there is no animation or no such state.</summary>
	public bool PlayTargetAnimation(Animation anim, string from, string target) {
		if (anim == null || CommonUtils.IsEmpty(target)) return false;
		AnimationState st = anim[target];
		if (st == null) return false;
		WrapMode mode = st.clip != null && st.clip.wrapMode != WrapMode.Default ? st.clip.wrapMode
			: (anim.wrapMode != WrapMode.Default ? anim.wrapMode : WrapMode.Once);
		float speed = st.speed > 0 ? st.speed : 1f;
		nowState = target;
		AnimState state = new AnimState(target, from);
		if (Global.i != null) {
			Global.i.StartCoroutine(GameUtils.PlayAnimNotice(anim, target, speed, mode, st.layer, PlayMode.StopSameLayer, state));
		} else {
			GameUtils.PlayAnim(anim, target, speed, mode, st.layer, PlayMode.StopSameLayer);
		}
		return true;
	}

	/// <summary>Sets the speed of every state of anim.</summary>
	public void ChgSpeed(Animation anim, float speed) {
		if (anim == null) return;
		foreach (AnimationState st in anim) st.speed = speed;
	}

} // AnimationManager
