using UnityEngine;

/// <summary>
/// The music button: while it is clicked, SoundPlayer plays nothing.
/// </summary>
public class MusicButtonController : MonoBehaviour {
	public static bool clicked;

	void OnClick () {
		clicked = !clicked;
	}
}
