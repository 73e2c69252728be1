/*
 * Plays frame animations on a generator's sprite through two endless coroutines sharing the
 * clicked flag; frame names are the sprite prefix plus "_idle" or "_click" and a number from 1.
 * The idle loop runs while Quantity is above zero, 0.15 s per frame with random 4 to 9 s rests;
 * the click loop shows each frame 0.1 s, then restores the base sprite and clears clicked.
 */
using UnityEngine;
using System.Collections;

public class GeneratorAnimationModule : MonoBehaviour {
	public int IdleFrames, ClickFrames;
	private UISprite SpriteLink;
	private GeneratorScript GeneratorLink;
	private bool clicked;
	private string SpritePrefix;
	
	// Use this for initialization
	void Start ()
	{
		SpriteLink = GetComponent<UISprite>();
		GeneratorLink = GetComponent<GeneratorScript>();
		SpritePrefix = GeneratorLink.Spriteoriginal;
		StartCoroutine(IdleAnimation());
		StartCoroutine(ClickAnimation());
	}
	
	void OnClick()
	{
		if (GeneratorLink.Quantity > 0)
			clicked = true;
	}

	IEnumerator IdleAnimation(){
		while(true){

			if(GeneratorLink.Quantity > 0){
				int idleframeCounter = 1;
				if(!clicked)
				{
					// Checked between frames, so a click cuts the idle run within 0.15 s.
					while(idleframeCounter <= IdleFrames && clicked == false && GeneratorLink.Quantity > 0){ //In idle frames we need also to interrupt when we click...
						SpriteLink.spriteName = (SpritePrefix + "_idle" + idleframeCounter);
						yield return new WaitForSeconds(0.15f);
						idleframeCounter++;
					}
				}
				SpriteLink.spriteName = SpritePrefix;
			}
			yield return new WaitForSeconds( Random.Range(4f, 9f) );
		}
	}
	
	IEnumerator ClickAnimation(){
		while(true){
			
			if (clicked){
				int clickframecounter = 1;
				while(clickframecounter <= ClickFrames){
					SpriteLink.spriteName = (SpritePrefix + "_click" + clickframecounter);
					yield return new WaitForSeconds( 0.1f );
					clickframecounter++;
				}
				SpriteLink.spriteName = SpritePrefix;
				clicked = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
