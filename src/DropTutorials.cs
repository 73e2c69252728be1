using UnityEngine;

public class DropTutorials : MonoBehaviour {

	void OnClick () {
		// Replacing the dictionary drops every tutorial flag, so the check below always passes and
		// the intro replays.
		PlayerStats.Tutorials = new System.Collections.Generic.Dictionary<string, bool>(); //Init the tutorial dict
		if(!PlayerStats.Tutorials.ContainsKey("Intro")){

			AdvisorManager.instance.Summon( TranslationManager.Instance.GetTranslation("IntroTutorial"), false, Savemanager.instance.Tutorialskip );
			
			Savemanager.instance.Arrow1.SetActive(true);
			
			PlayerStats.Tutorials.Add("Intro", true);
			
			// Each step hooks the next onto the previous skip button, and oneShot removes each
			// handler after it fires. A second press before a skip adds a second chain, so the
			// later steps set their flags, which Dictionary.Add would refuse.
			Savemanager.instance.Tutorialskip.onClick.Add(new EventDelegate(delegate{
				AdvisorManager.instance.Summon(TranslationManager.Instance.GetTranslation("IntroTutorial2"), false, Savemanager.instance.Tutorialskip2);
				Savemanager.instance.Arrow1.SetActive(false);
				Savemanager.instance.Arrow2.SetActive(true);
				
				PlayerStats.Tutorials["Intro2"] = true;
				
				Savemanager.instance.Tutorialskip2.onClick.Add(new EventDelegate(delegate{
					AdvisorManager.instance.Summon(TranslationManager.Instance.GetTranslation("IntroTutorial3"), false);
					Savemanager.instance.Arrow2.SetActive(false);
					
					PlayerStats.Tutorials["Intro3"] = true;
					
					AdvisorManager.instance.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate{
						Savemanager.instance.Arrow3.SetActive(true);
						
						PlayerStats.Tutorials["Intro4"] = true;
						AdvisorManager.instance.Summon(TranslationManager.Instance.GetTranslation("IntroTutorial4"), false, Savemanager.instance.Tutorialskip3);
						
						Savemanager.instance.Tutorialskip3.onClick.Add(new EventDelegate(delegate{
							Savemanager.instance.Arrow3.SetActive(false);
						}){oneShot = true});
					}){oneShot = true});
				}){oneShot = true});
			}){oneShot = true});
			
		}//Close the Tutorial 'if'
	}



}
