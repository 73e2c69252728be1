/*
 * Each frame adds the frame's time to PlayerStats.TimePassed, recomputes the hero coins a reset
 * would bank, then shows the money and has every booster update its availability.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public GeneratorScript[] GeneratorsList;
	public BoosterButton[] BoostersList;
	public AchievementBasic[] AchievementsList;
	public UILabel MoneyLabel;

	void Update () {
		PlayerStats.TimePassed += Time.deltaTime;
		// A reset banks one hero coin for each million earned this run.
		PlayerStats.HeroCoinsAboutToEarn = PlayerStats.TotalMoneySession / 1e6;
		RefreshUI();
	}

	public void RecheckAchievements () {
		foreach (AchievementBasic achievement in AchievementsList)
			achievement.Check();
	}

	public void RefreshUI () {
		MoneyLabel.text = PlayerStats.Money.ToReadableString();
		foreach (BoosterButton booster in BoostersList)
			booster.Availability();
	}
}
