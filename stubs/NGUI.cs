// Stand-in for NGUI, the UI library: the widgets, buttons, tweens and event delegates that src/
// uses, and UICamera's part of turning a tap into OnClick. It is not NGUI and draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = "";
}

public class UISprite : Behaviour
{
	public string spriteName;
	public Color color = new Color(1f, 1f, 1f);
	public int depth, height;
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;
	public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}

public class EventDelegate
{
	public delegate void Callback();
	public bool oneShot;
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	/// <summary>Runs every delegate of the list, and drops the one-shot ones that ran.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.callback();
			if (del.oneShot) list.Remove(del);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() => EventDelegate.Execute(onClick);
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() => EventDelegate.Execute(onClick);
}

/// <summary>Moves tweenFactor toward 1 or 0 over duration seconds of game time, then runs onFinished.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 0.5f, tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int direction;

	public void PlayForward() => direction = 1;
	public void PlayReverse() => direction = -1;
	public void Toggle() => direction = tweenFactor > 0 ? -1 : 1;
	public void AddOnFinished(EventDelegate del) => onFinished.Add(del);

	protected void Update()
	{
		if (direction == 0) return;
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / duration);
		if (tweenFactor == (direction > 0 ? 1 : 0))
		{
			direction = 0;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class TweenPosition : UITweener { }

public class TweenColor : UITweener { }

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}

public static class UICamera
{
	/// <summary>A tap: OnClick to the object's components, unless it is inactive or its button is disabled.</summary>
	public static void Tap(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (go.activeInHierarchy && (button == null || button.isEnabled)) go.SendMessage("OnClick");
	}
}
