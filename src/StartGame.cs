/*
 * Waits one frame, then loads MainScene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour {

	
	IEnumerator Start () {
        yield return null;

        Application.LoadLevelAsync("MainScene");
	}
	

}
