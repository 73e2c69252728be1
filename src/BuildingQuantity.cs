/*
 * Achievement earned once the attached generator's quantity reaches Requirement. Check then lights
 * the sprite, records the unlock in PlayerStats and queues a congratulation entry.
 */
using UnityEngine;

public class BuildingQuantity : AchievementBasic {
	public GeneratorScript AttachedGenerator;
	public bool IsGlobal;
	public int Requirement;
	private string GratzText;

	void Start(){
		// This is built in Start, so the name label must already hold its text by then.
		GratzText = "\"" + NameLabel.text + "\"" + TranslationManager.Instance.GetTranslation("_Done");
	}

	public override void Check() {
		if (AttachedGenerator.Quantity >= Requirement && Earned == false){
			GetComponent<UISprite>().color = new Color(1,1,1);
			Earned = true;
			PlayerStats.AchievementsStatus[Name] = true;
			PlayerStats.AchievementsAmount++;
			Debug.Log("total achievements " + PlayerStats.AchievementsAmount);
			GratzPanelController.instance.AddEntry(GratzText);
		}
	}
}
