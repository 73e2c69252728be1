using System.Collections.Generic;

/// <summary>
/// The player's progress, shared by every script. It starts as a new game.
/// </summary>
public static class PlayerStats {
	public static BigNumber Money = 10;
	public static BigNumber TotalMoneySession, TotalMoneyEver;
	public static BigNumber HeroCoins, HCLastsession, UnusedHeroCoins, UsedHeroCoins, HeroCoinsAboutToEarn;
	public static float Clickpower = 0.3f;
	public static int MassBuy = 1;
	public static int[] HeroicBoosters = new int[10];
	public static int AchievementsAmount;
	public static Dictionary<string, bool> AchievementsStatus = new Dictionary<string, bool>();
	public static Dictionary<string, bool> Tutorials = new Dictionary<string, bool>();
	public static float TimePassed, TimePassedPrevious, TimeSkipped;
}
