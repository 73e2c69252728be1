using UnityEngine;
using System.Collections;

/// <summary>
/// Starts each run: applies the unused hero coins to the revenues, keeps the achievements already
/// earned and initialises billing. Holds the tutorial's skip buttons and arrows.
/// </summary>
public class Savemanager : MonoBehaviour {
	public static Savemanager instance;
	public static System.DateTime Timetemp;
	public UIButton Tutorialskip, Tutorialskip2, Tutorialskip3;
	public GameObject Arrow1, Arrow2, Arrow3;

	void Awake () {
		instance = this;
	}

	IEnumerator Start () {
		UIController UIlink = FindObjectOfType<UIController>();
		// The factor that BoosterButton.OnClick rescales: 1 with no unused coins, 2% more for each.
		foreach (GeneratorScript g in UIlink.GeneratorsList)
			g.currentRevenue = g.currentRevenue * ((PlayerStats.UnusedHeroCoins + 50) * 2) / 100;
		// So that an achievement of an earlier run is not counted again.
		foreach (AchievementBasic achievement in UIlink.AchievementsList)
			if (PlayerStats.AchievementsStatus.ContainsKey(achievement.Name))
				achievement.Earned = true;
		// The store answers a frame later, once DonateBuy.Start has disabled its buttons.
		yield return null;
		Unibiller.Initialise();
	}

	public void ReStart () {
		// The new scene's dark screen is off.
		BackButtonMenu.ScreenisOn = false;
		Application.LoadLevel("MainScene");
	}
}
