/*
 * Abstract base for achievement components that hold shared labels, identity, earned state and
 * congratulation tween, leaving Check to subclasses.
 */
using UnityEngine;

public abstract class AchievementBasic : MonoBehaviour {
	public UILabel NameLabel;
	public UILabel EffectLabel;
	public string Name;
	public string Description;
	public bool Earned;
	public TweenPosition AchievementgratzTween;
	public UILabel AchievementgratzLabel;

	public abstract void Check();
}
