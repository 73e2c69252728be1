/*
 * Achievement earned once lifetime money reaches a BigNumber requirement, using the same unlock
 * steps as the building quantity achievement.
 */
using UnityEngine;

public class TotalMoneyGathered : AchievementBasic {
	public BigNumber Requirement;
	private string GratzText;

	void Start(){
		GratzText = "\"" + NameLabel.text + "\"" + TranslationManager.Instance.GetTranslation("_Done");
	}

	public override void Check() {
		// The Earned test stops a repeat unlock from counting the achievement twice.
		if (PlayerStats.TotalMoneyEver >= Requirement && Earned == false){
			GetComponent<UISprite>().color = new Color(1,1,1);
			Earned = true;
			PlayerStats.AchievementsStatus[Name] = true;
			PlayerStats.AchievementsAmount++;
			Debug.Log("total achievements " + PlayerStats.AchievementsAmount);
			GratzPanelController.instance.AddEntry(GratzText);
		}
	}
}
