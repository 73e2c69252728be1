using UnityEngine;

/// <summary>
/// The congratulation panel: each entry is a new line of its label.
/// </summary>
public class GratzPanelController : MonoBehaviour {
	public static GratzPanelController instance;
	public UILabel Label;

	void Awake () {
		instance = this;
	}

	public void AddEntry (string text) {
		Label.text += (Label.text.Length > 0 ? "\n" : "") + text;
	}
}
