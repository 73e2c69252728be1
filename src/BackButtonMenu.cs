/*
 * Escape toggles the black overlay and reverses every listed menu tween while ScreenisOn is set,
 * and the overlay's finish callback flips that static flag after each toggle.
 */
using UnityEngine;

public class BackButtonMenu : MonoBehaviour {
	public TweenColor Blackscreen;
	public TweenPosition[] AllMenusList;
	public static bool ScreenisOn;

	private static EventDelegate.Callback bk;
	void Start () {
		Blackscreen.AddOnFinished(new EventDelegate(delegate() {
			ScreenisOn = !ScreenisOn;
		}));
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && ScreenisOn){
			Blackscreen.Toggle();
			foreach (TweenPosition menu in AllMenusList) {
				menu.PlayReverse();
			}
		}
	}
}
