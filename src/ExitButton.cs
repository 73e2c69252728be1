using UnityEngine;

public class ExitButton : MonoBehaviour {

	/// script for input/or output exit

	public bool Exit = false;
	public GameObject ExitWindow;

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){ //When pressing the returnBackButton we close the window, always has the same behaviour
			NGUITools.SetActive(ExitWindow, false);
		}
	}
	
	void OnClick () {
		if (Exit) { //We check if we are reversing the behaviour onclick event if it is set as "exit"

			// Application.Quit has no effect in the Unity editor, so this branch can only be
			// checked in a built player.
			Application.Quit();
		}
		else { // if not
			
			NGUITools.SetActive(ExitWindow, false); //we suppose that we are only closing the exit window, we may have to do something else if we use the btn elsewhere
			
		}
	}
}
