using UnityEngine;

public class ExitButtonChecker : MonoBehaviour {

	/// Backtrack function to get the behaviours coherence

	public GameObject ExitWindow;
	/// <summary>
	/// Needs ExitWindow assigned. Escape does nothing here while BackButtonMenu.ScreenisOn is true.
	/// </summary>
	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape) && !( ExitWindow.activeSelf ) && !( BackButtonMenu.ScreenisOn )){
			NGUITools.SetActive(ExitWindow, true);	
		}

	}

}
