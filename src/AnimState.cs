/// <summary>
/// What an animation played by GameUtils.PlayAnimNotice stands for; it goes with the
/// PlayAnimNoticeStart and PlayAnimNoticeEnd messages to the animated object.
/// </summary>
public class AnimState {
	/// <summary>The state the animation plays (its clip name).</summary>
	public string state;
	/// <summary>The state it was played from.</summary>
	public string from;

	public AnimState(string state, string from) {
		this.state = state;
		this.from = from;
	}
}
