/*
 * Exercises the game's jobs end to end through the GameTest helpers: a test loads a scene, taps or
 * escapes objects by name, advances the player loop by frames or seconds, and then reads labels,
 * sprites, components and the static PlayerStats. State is arranged by writing PlayerStats or
 * component fields directly. Hero coins are written before Load, so the loaded run starts with
 * them. Values written after Load take effect on the next tap or step. Money, revenue and cost
 * figures are mostly compared as readable strings with two decimals, so expected values are
 * rounded text.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, with the rules and error paths that job rests on.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Each row pairs a culture with the splash sprite and height it expects. de-DE expects the
	/// plain splash_text sprite.
	/// </summary>
	[Theory]
	[InlineData("ru-RU", "splash_ru_text", 302)]
	[InlineData("en-US", "splash_en_text", 292)]
	[InlineData("de-DE", "splash_text", 300)]
	public void SplashShowsTheLanguagesTextAndLoadsTheMainSceneAfterOneFrame(string culture, string sprite, int height)
	{
		// The culture is set only around Load, because the splash picks its text while loading.
		CultureInfo.CurrentCulture = new CultureInfo(culture);
		Load("Splash");
		// Resetting to invariant keeps the row's culture out of later number formatting and out of
		// other tests.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(sprite, Get<UISprite>("SplashText").spriteName);
		Assert.Equal(height, Get<UISprite>("SplashText").height);
		// The main scene arrives one frame late: Generator1 is missing after the first step and
		// present after the second.
		PlayerLoop.Step();
		Assert.Null(Find("Generator1"));
		PlayerLoop.Step();
		Assert.NotNull(Find("Generator1"));
	}

	[Fact]
	public void BuyingAGeneratorPaysItsCostAndShowsItsNewFigures()
	{
		Load();
		Tap("Buy1");
		Assert.Equal(1, Get<GeneratorScript>("Generator1").Quantity);
		// Money shows 5.00 after paying the cost of 5. The next cost is 5 * 1.07 = 5.35.
		Assert.Equal("5.00", Text("Money"));
		Assert.Equal(new[] { "1", "5.35", "1.00", "1.00", "1.00" }, new[] { "Quantity1", "Cost1", "Revenue1", "PuRevenue1", "CPS1" }.Select(Text));
		Assert.Equal("generator1", Get<UISprite>("Generator1").spriteName);
		Assert.Equal(1, Get<ParticleSystem>("NichosiParticles").particleCount);
		Assert.Equal(1, Get<SoundPlayer>("Sound").SourcesList.Sum(s => s.timesPlayed));

		// 5.3 is just below the cost of 5.35. After a step the button is disabled.
		PlayerStats.Money = 5.3;
		PlayerLoop.Step();
		Assert.False(Get<UIButton>("Buy1").isEnabled);
		// Calling Buy directly also adds no unit, so the money check happens inside Buy and not
		// only on the button.
		Get<GeneratorScript>("Generator1").Buy();
		Assert.Equal(1, Get<GeneratorScript>("Generator1").Quantity);
	}

	[Fact]
	public void MassBuyBuysOnlyTheAffordableUnitsAndPricesTheNextBatch()
	{
		Load();
		PlayerStats.MassBuy = 3;
		PlayerStats.Money = 11;
		Tap("Buy1");
		// 5 and 5.35 are paid; 5.72 is not. The next three cost 5.72 + 6.13 + 6.55.
		Assert.Equal(2, Get<GeneratorScript>("Generator1").Quantity);
		Assert.Equal("18.40", Text("Cost1"));
		// Revenue is two units at 1.00 each.
		Assert.Equal("2.00", Text("Revenue1"));
	}

	[Fact]
	public void CrossingTwoFiftyUnitMilestonesMultipliesTheRevenueTwiceWithOneEntry()
	{
		Load();
		GeneratorScript generator = Get<GeneratorScript>("Generator1");
		// Quantity is written directly, so the buy starts from 48 units and adds 55, which passes
		// 50 and 100.
		generator.Quantity = 48;
		PlayerStats.Money = 1e9;
		PlayerStats.MassBuy = 55;
		Tap("Buy1");
		Assert.Equal(103, generator.Quantity);
		// The expected revenue scales by 103 / 48 for the units and by 2.25 for the two crossings
		// together.
		Assert.Equal((103.0 / 48 * 2.25).ToString("F2", CultureInfo.InvariantCulture), generator.currentRevenue.ToReadableString());
		// Two milestones were crossed, yet the congratulations label holds that entry only once.
		Assert.Single(Text("GratzLabel").Split('\n'), entry => entry == "Generator 1" + Translation("Efficiency_increase"));
		Assert.True(Get<ParticleSystem>("SuperNichosiParticles").particleCount > 0);
	}

	[Fact]
	public void AnActiveGeneratorPaysEachIntervalAndTapsAloneMoveAnInactiveOne()
	{
		Load();
		Tap("Buy1");
		PlayerLoop.Run(3);
		// Three one-second intervals at 1.00 raise 5.00 to 8.00.
		Assert.Equal("8.00", Text("Money"));
		// TotalMoneyEver counts only the 3.00 earned, not the starting money.
		Assert.Equal("3.00", PlayerStats.TotalMoneyEver.ToReadableString());

		PlayerStats.Money = 60;
		Tap("Buy2");
		GeneratorScript second = Get<GeneratorScript>("Generator2");
		float remaining = second.Intervalremaining;
		// A newly bought second generator is inactive, so five seconds leave its remaining
		// interval unchanged.
		PlayerLoop.Run(5);
		Assert.Equal(remaining, second.Intervalremaining);
		// Twenty taps start it. After thirty seconds two payouts have shown particles and the
		// timer reads under ten seconds.
		Tap("Generator2", 20);
		PlayerLoop.Run(30);
		Assert.Equal(2, Get<ParticleSystem>("MoneyParticles2").particleCount);
		Assert.StartsWith("00 : 00 : 0", Text("TimeLeft2"));

		Assert.False(Get<GeneratorScript>("Generator1").ThumbAux.activeSelf);
		// 110 taps on the first generator turn on Superspeed and show its ThumbAux object.
		Tap("Generator1", 110);
		Assert.True(Get<GeneratorScript>("Generator1").Superspeed);
		Assert.True(Get<GeneratorScript>("Generator1").ThumbAux.activeSelf);
	}

	[Fact]
	public void ProductionBoostPaysTheFullPassesOfAnActiveGeneratorAndKeepsTheRest()
	{
		Load();
		PlayerStats.Money = 65;
		Tap("Buy2");
		Tap("Buy1");
		// The second generator is inactive, so its boost pays nothing and money stays 0.00.
		Get<GeneratorScript>("Generator2").ProductionBoost(25.5f);
		Assert.Equal("0.00", PlayerStats.Money.ToReadableString());
		GeneratorScript first = Get<GeneratorScript>("Generator1");
		// 0.02 s of the cycle has passed: 25.52 s make 25 passes and leave 0.48 s.
		first.ProductionBoost(25.5f);
		Assert.Equal("25.00", PlayerStats.Money.ToReadableString());
		Assert.Equal(0.48f, first.Intervalremaining, 3);
	}

	[Fact]
	public void Every667thTapOnTheGeneratorsShowsAVideo()
	{
		Load();
		// 666 taps log nothing. The 667th tap, on a different generator, shows the video because
		// the counter is static and shared by all generators.
		Assert.Equal("", Logged(() => Tap("Generator2", 666)));
		Assert.Contains("AdColony video ad", Logged(() => Tap("Generator3")));
		// The counter starts again from zero after the video.
		Assert.Equal(0, GeneratorScript.ClickCounter);
	}

	[Fact]
	public void AnOwnedGeneratorPlaysItsIdleFramesAndItsClickFramesWhenTapped()
	{
		Load();
		Tap("Buy1");
		// Over twelve seconds an owned generator cycles through its idle frames. Within half a
		// second of a tap it shows a click frame.
		Assert.Contains("generator1_idle4", SpritesSeen(Get<UISprite>("Generator1"), 12));
		Tap("Generator1");
		Assert.Contains("generator1_click3", SpritesSeen(Get<UISprite>("Generator1"), 0.5f));
		// A generator that is not owned keeps its closed sprite.
		Assert.Equal(new[] { "Generator_closed" }, SpritesSeen(Get<UISprite>("Generator2"), 12));
	}

	[Fact]
	public void ABoosterSpendsHeroCoinsRescalesEveryRevenueAndAppliesItsEffect()
	{
		// Coins are set before Load, so the run's revenue factor is computed from 100 coins.
		PlayerStats.UnusedHeroCoins = 100;
		Load();
		GeneratorScript first = Get<GeneratorScript>("Generator1"), second = Get<GeneratorScript>("Generator2");
		Tap("Booster1");
		// The run started at (100 + 50) * 2 / 100 = 3 times; 87 coins give 274 / 300 of it.
		Assert.Equal("87.00", PlayerStats.UnusedHeroCoins.ToReadableString());
		// 54.80 and 8.22 equal 60 and 9 times 274 / 300.
		Assert.Equal("54.80", second.currentRevenue.ToReadableString());
		Assert.Equal("8.22", first.currentRevenue.ToReadableString());
		Assert.Equal("52.00 hero coins", Text("BoosterCost8"));
		Assert.Equal("13 hero coins", Text("BoosterCost0"));
		Assert.Equal(Translation("Booster_applied") + "1", Text("BoosterCurrent1"));

		Tap("Booster0");
		// Buying Booster0 changes the second generator's RevenueInterval to 2.7 s.
		Assert.Equal(2.7f, second.RevenueInterval, 4);
		Assert.Equal("169.00 hero coins", Text("BoosterCost0"));
		Assert.Equal("52.00 hero coins", Text("BoosterCost1"));
		Tap("Booster9");
		// Booster9 changes click power to 1.3.
		Assert.Equal(1.3f, PlayerStats.Clickpower, 4);

		PlayerStats.UnusedHeroCoins = 60;
		Tap("Booster0");
		// 60 coins are below Booster0's new cost of 169, so its button is disabled while Booster1
		// at 52 stays enabled.
		Assert.False(Get<UIButton>("Booster0").isEnabled);
		Assert.True(Get<UIButton>("Booster1").isEnabled);
		// The refused tap leaves Booster0 at one purchase.
		Assert.Equal(1, PlayerStats.HeroicBoosters[0]);
	}

	[Fact]
	public void QuantityAndTotalMoneyAchievementsAreGrantedOnce()
	{
		Load();
		PlayerStats.Money = 1e6;
		PlayerStats.MassBuy = 10;
		Tap("Buy1");
		// Buying ten units grants the quantity achievement, and its icon turns white.
		Assert.Equal(new Color(1, 1, 1), Get<UISprite>("Achievement1").color);
		Assert.Equal(1, PlayerStats.AchievementsAmount);
		// A second buy does not grant it again.
		Tap("Buy1");
		Assert.Equal(1, PlayerStats.AchievementsAmount);
		// The money achievement is checked on the next buy, not when TotalMoneyEver is written.
		PlayerStats.TotalMoneyEver = 1000;
		Tap("Buy1");
		Assert.Equal(2, PlayerStats.AchievementsAmount);
		Assert.True(PlayerStats.AchievementsStatus["A thousand earned"]);
		Assert.EndsWith("\"A thousand earned\"" + Translation("_Done"), Text("GratzLabel"));
	}

	[Fact]
	public void TheAdvisorIsDismissedByATapAfterOneAndAHalfSecondsOrOnlyByItsButton()
	{
		Load();
		AdvisorManager advisor = AdvisorManager.instance;
		advisor.Summon("Hello", false);
		Assert.Equal("Hello", Text("AdvisorMessage"));
		// A tap one second after summoning is ignored, and the advisor stays up.
		PlayerLoop.Run(1);
		Tap("Advisor");
		PlayerLoop.Run(1);
		Assert.Equal(1, advisor.TweenObj.tweenFactor);
		// A tap two seconds after summoning hides it.
		Tap("Advisor");
		PlayerLoop.Run(1);
		Assert.Equal(0, advisor.TweenObj.tweenFactor);

		// Given a button, the advisor ignores taps and is dismissed only by that button.
		advisor.Summon("Wait", false, Get<UIButton>("Skip1"));
		PlayerLoop.Run(2);
		Tap("Advisor");
		Assert.True(advisor.OnScreen);
		Tap("Skip1");
		Assert.False(advisor.OnScreen);
		// The advisor sprite animates past its first frame.
		Assert.Contains(SpritesSeen(advisor.AdvisorSprite, 10), name => name != "advisor00");
	}

	[Fact]
	public void TheTutorialReplaysItsFourStepsWithTheirArrows()
	{
		Load();
		Savemanager save = Savemanager.instance;
		// A second run replays it: the steps' one-shot handlers of the first are gone. Its button
		// is pressed twice, so each step's handler runs twice.
		for (int run = 0; run < 2; run++)
		{
			for (int press = 0; press <= run; press++)
				Tap("ReplayTutorial");
			Assert.Equal(Translation("IntroTutorial"), Text("AdvisorMessage"));
			Assert.True(save.Arrow1.activeSelf);
			Tap("Skip1");
			Assert.Equal(Translation("IntroTutorial2"), Text("AdvisorMessage"));
			Assert.Equal(new[] { false, true }, new[] { save.Arrow1.activeSelf, save.Arrow2.activeSelf });
			Tap("Skip2");
			Assert.Equal(Translation("IntroTutorial3"), Text("AdvisorMessage"));
			Assert.False(save.Arrow2.activeSelf);
			Tap("Advisor");
			Assert.Equal(Translation("IntroTutorial4"), Text("AdvisorMessage"));
			Assert.True(save.Arrow3.activeSelf);
			Tap("Skip3");
			Assert.False(save.Arrow3.activeSelf);
		}
		// Two runs with repeated presses still leave four tutorial entries.
		Assert.Equal(4, PlayerStats.Tutorials.Count);
	}

	[Fact]
	public void EscapeTakesTheDarkScreenAndTheMenusAwayBeforeItOpensTheExitWindow()
	{
		Load();
		Tap("OpenShop");
		PlayerLoop.Run(1);
		Assert.True(BackButtonMenu.ScreenisOn);
		// The first Escape closes the shop and the dark screen, not the app.
		Escape();
		Assert.Null(Find("ExitWindow"));
		// After a second of tweening, both tween factors are back at zero.
		PlayerLoop.Run(1);
		Assert.False(BackButtonMenu.ScreenisOn);
		Assert.Equal(new float[] { 0, 0 }, new[] { Get<TweenColor>("DarkScreen").tweenFactor, Get<TweenPosition>("ShopMenu").tweenFactor });
		// Once nothing is open, Escape opens the exit window.
		Escape();
		Assert.NotNull(Find("ExitWindow"));
	}

	[Fact]
	public void EscapeOpensTheExitWindowEscapeOrNoClosesItAndYesQuits()
	{
		Load();
		Escape();
		Assert.NotNull(Find("ExitWindow"));
		// Escape toggles the exit window closed.
		Escape();
		Assert.Null(Find("ExitWindow"));
		Escape();
		Tap("No");
		Assert.Null(Find("ExitWindow"));
		Escape();
		// Yes sets the player loop's quit flag.
		Tap("Yes");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void PurchaseButtonsShowPricesTimeItemsWaitForAnActiveGeneratorAndPurchasesAreRefused()
	{
		Load();
		// Donate is disabled until two frames pass and the store price appears.
		Assert.False(Get<UIButton>("Donate").isEnabled);
		PlayerLoop.Step();
		PlayerLoop.Step();
		Assert.Equal("$4.99", Text("DonatePrice"));
		Assert.True(Get<UIButton>("Donate").isEnabled);
		Assert.True(Get<UIButton>("Time1").isEnabled);
		Assert.False(Get<UILabel>("Time1Warning").enabled);
		// Time items require an active generator. With the first one made inactive, Time2 is
		// disabled and its warning shows.
		Get<GeneratorScript>("Generator1").IsActive = false;
		PlayerLoop.Step();
		Assert.False(Get<UIButton>("Time2").isEnabled);
		Assert.True(Get<UILabel>("Time2Warning").enabled);
		// The store refuses the unpaid purchase and logs it.
		Assert.Contains("com.belralio.clicker.donation refused: unpaid", Logged(() => Tap("Donate")));
	}

	[Fact]
	public void SoftResetBanksTheHeroCoinsAndStartsARunCarryingTheirFactor()
	{
		Load();
		PlayerStats.Money = 1e6;
		PlayerStats.MassBuy = 10;
		Tap("Buy1");
		PlayerStats.TotalMoneySession = 2.5e6;
		Tap("OpenBoosters");
		PlayerLoop.Run(1);
		// The confirmation shows 2 coins for 2.5e6 of session money, while 2.50 is banked.
		Assert.Equal(string.Format(Translation("SoftresetConfirm"), "2"), Text("SoftResetConfirm"));
		Tap("SoftReset");
		Assert.Equal("2.50", PlayerStats.UnusedHeroCoins.ToReadableString());
		Assert.Equal("10.00", PlayerStats.Money.ToReadableString());
		// The new run's factor is (2.5 + 50) * 2 / 100 = 1.05.
		Assert.Equal("1.05", Get<GeneratorScript>("Generator1").currentRevenue.ToReadableString());
		Assert.False(BackButtonMenu.ScreenisOn);
		PlayerStats.Money = 1e6;
		Tap("Buy1");
		// After buying ten units again, the achievement count is still one.
		Assert.Equal(1, PlayerStats.AchievementsAmount);
	}

	[Fact]
	public void SoundsRotateThroughTheSourcesAndTheMusicButtonMutesThem()
	{
		Load();
		PlayerStats.Money = 100;
		AudioSource[] sources = Get<SoundPlayer>("Sound").SourcesList;
		Tap("Buy1");
		Tap("Buy1");
		Tap("Music");
		Tap("Buy1");
		// Two buys use the first two sources. The muted buy plays none.
		Assert.Equal(new[] { 1, 1, 0, 0 }, sources.Select(s => s.timesPlayed));
		Tap("Music");
		Tap("Buy1");
		// After unmuting, the next buy uses the third source, so muting does not advance the
		// rotation.
		Assert.Equal(new[] { 1, 1, 1, 0 }, sources.Select(s => s.timesPlayed));
		// Each source used has a pitch between 0.8 and 1.05.
		Assert.All(sources.Take(3), s => Assert.InRange(s.pitch, 0.8f, 1.05f));
	}

	[Fact]
	public void TheViewportCameraFollowsItsMarkers()
	{
		Load();
		Camera camera = Get<Camera>("ViewportCamera");
		// The rect comes from the marker positions, and the orthographic size equals the rect
		// height.
		Assert.Equal(new Rect(0.35f, 0.25f, 0.3f, 0.5f), camera.rect);
		Assert.Equal(0.5f, camera.orthographicSize);
		Find("ViewBottomRight").transform.position = new Vector3(0.5f, -1f, 0);
		PlayerLoop.Step();
		// Moving the bottom-right marker down to -1 stretches the rect to y 0, height 0.75, and
		// the size follows.
		Assert.Equal(new Rect(0.35f, 0f, 0.3f, 0.75f), camera.rect);
		Assert.Equal(0.75f, camera.orthographicSize);
	}

	[Fact]
	public void BigNumberParsesMixesWithNumbersAndReadsOut()
	{
		BigNumber million = new BigNumber("1e6");
		// BigNumber compares directly with doubles.
		Assert.True(million > 999999 && million < 1000000.5);
		Assert.Equal("0.50", (million - 999999.5).ToReadableString());
		Assert.Equal("1234.57", (million / 1e6 * 1234.567).ToReadableString());
		// 1e6 * 1.2345 + 3 = 1234503 reads as 1.235 million. From a million up, the reading uses a
		// scale word and three decimals.
		Assert.Equal("1.235 million", (million * 1.2345 + 3).ToReadableString());
		Assert.Equal("2.000 billion", (million * 2000).ToReadableString());
		// At 1e36 the reading switches to scientific notation.
		Assert.Equal("1.000e36", (million * 1e30).ToReadableString());
		// Floor turns 3.5 into 3.00.
		Assert.Equal("3.00", ((BigNumber)7 / 2).Floor().ToReadableString());
	}
}
