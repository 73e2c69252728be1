/*
 * Swaps the splash to its Russian or English text sprite and height by system language; other
 * languages keep the default.
 */
using UnityEngine;

public class ChangeSplash : MonoBehaviour {
	public UISprite Splash;
	
	void Awake ()
	{
		if ( Application.systemLanguage == SystemLanguage.Russian )
		{
			Splash.spriteName = "splash_ru_text";
			Splash.height = 302;
		}
		else if ( Application.systemLanguage == SystemLanguage.English )
		{
			Splash.spriteName = "splash_en_text";
			Splash.height = 292;
		}
	}
}
