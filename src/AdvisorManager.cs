/*
 * Shows an advisor message panel with an optional darkened backdrop and loops random idle sprite
 * animations. Each Summon overload caches the text and starts the slide-in, and 1.5 seconds later
 * marks the panel as on screen. Plain clicks then dismiss it, unless a trigger button was passed,
 * in which case a one-shot handler on that button dismisses it instead. Start publishes the static
 * instance.
 */
using UnityEngine;
using System.Collections;

public class AdvisorManager : MonoBehaviour {
	public string MessageCache;
	public TweenPosition TweenObj;
	public TweenColor Darken;
	public UILabel Message;
	public bool OnScreen;
	public bool ByButton;
	public string SpritePrefix;
	public int[] Animationslengths;
	public UISprite AdvisorSprite;

	public static AdvisorManager instance = null;

	void Start () {
		instance = this;
		StartCoroutine(IdleAnimation());
	}

	public void Summon (string Messagetext, bool Nodarken) {
		MessageCache = Messagetext;
		if (!Nodarken)
			Darken.PlayForward();
		StartCoroutine(SummonCoroutine());
	}
	public void Summon (string Messagetext, bool Nodarken, UIButton TriggerButton) {
		MessageCache = Messagetext;
		if (!Nodarken)
			Darken.PlayForward();
		StartCoroutine(SummonCoroutine());
		ByButton = true;
		// oneShot removes the handler after its first click, and ByButton keeps OnClick from
		// dismissing the panel before then.
		TriggerButton.onClick.Add(new EventDelegate(delegate() {
			TweenObj.PlayReverse();
			Darken.PlayReverse();
			OnScreen = false;
			ByButton = false;
		}){oneShot = true});
	}
	public void Summon (string Messagetext, bool Nodarken, UIEventTrigger TriggerButton) {
		MessageCache = Messagetext;
		if (!Nodarken)
			Darken.PlayForward();
		StartCoroutine(SummonCoroutine());
		ByButton = true;
		TriggerButton.onClick.Add(new EventDelegate(delegate() {
			TweenObj.PlayReverse();
			Darken.PlayReverse();
			OnScreen = false;
			ByButton = false;
		}){oneShot = true});
	}

	IEnumerator SummonCoroutine(){
		Message.text = MessageCache;
		TweenObj.PlayForward();
		yield return new WaitForSeconds(1.5f);
		OnScreen = true;
	}

	public void OnClick(){
		if (OnScreen && !ByButton){
			TweenObj.PlayReverse();
			Darken.PlayReverse();
			OnScreen = false;
		}
	}

	IEnumerator IdleAnimation(){
		while(true){
			int i = 1;
			// The last index is only kept if it is drawn on each of up to four draws, so it plays
			// more rarely than the others.
			int rnd = Random.Range(0, Animationslengths.Length);
			if (rnd == Animationslengths.Length - 1){
				rnd = Random.Range(0, Animationslengths.Length);
			}
			if (rnd == Animationslengths.Length - 1){
				rnd = Random.Range(0, Animationslengths.Length);
			}
			if (rnd == Animationslengths.Length - 1){
				rnd = Random.Range(0, Animationslengths.Length);
			}
			int animamount = Random.Range(1,3);
			// animamount is 1 or 2 because the upper bound is exclusive, and j runs from 0 to
			// animamount, so the animation repeats two or three times.
			for(int j = 0; j <= animamount; j++){
				while (i <= Animationslengths[rnd]){
					// Frame names join the prefix, the animation index and the zero-based frame,
					// for example index 2 frame 0 gives prefix plus "20".
					AdvisorSprite.spriteName = SpritePrefix + rnd + (i-1) ;
					yield return new WaitForSeconds(0.07f);
					i++;
				}
				i = 1;
			}
			AdvisorSprite.spriteName = SpritePrefix + "00";
			yield return new WaitForSeconds(Random.Range(3f,6f));
		}
	}
}
