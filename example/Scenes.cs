/*
 * Builds the game's two scenes in code. Register files Splash and MainScene in PlayerLoop.Scenes,
 * and loading a name runs its method, which creates objects through the Obj, Add, Label and Sprite
 * helpers and fills the components' public fields. Order matters where one part refers to another:
 * the generators exist before the boosters and the achievement that point at them, and the dark
 * screen exists before the menus that play it. PlayerLoop.Load holds back every Awake until the
 * method returns, so fields set after each AddComponent are already in place when the scripts
 * wake.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's two scenes, built in code and wired as the Unity scenes' inspector would wire them.
/// </summary>
public static class Scenes
{
	// Base cost, base revenue, revenue interval and cost factor of each generator.
	static readonly (string cost, string revenue, float interval, float increment)[] GeneratorTable =
	{
		("5", "1", 1, 1.07f), ("60", "20", 3, 1.15f), ("720", "250", 6, 1.14f), ("8600", "3000", 12, 1.13f),
		("1.1e5", "4e4", 30, 1.12f), ("1.3e6", "5e5", 60, 1.11f), ("1.5e7", "7e6", 120, 1.1f), ("1.8e8", "1e8", 300, 1.09f)
	};

	/// <summary>
	/// Must run before a scene is loaded, since PlayerLoop.Load indexes Scenes by name and an
	/// unknown name throws; calling it again only overwrites the same two entries.
	/// </summary>
	public static void Register()
	{
		PlayerLoop.Scenes["Splash"] = Splash;
		PlayerLoop.Scenes["MainScene"] = MainScene;
	}

	/// <summary>
	/// Each new GameObject joins PlayerLoop.Objects. A parent makes the object inactive whenever
	/// the parent is, and lets GetComponentInChildren on the parent find it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	static void Splash()
	{
		Obj("Splash").AddComponent<StartGame>();
		UISprite text = Sprite("SplashText", null, "splash_text");
		text.height = 300;
		text.gameObject.AddComponent<ChangeSplash>().Splash = text;
	}

	static void MainScene()
	{
		// The MainCamera tag is what Camera.main searches for.
		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
		GameObject viewportCamera = Obj("ViewportCamera");
		viewportCamera.AddComponent<Camera>();
		UIViewport viewport = viewportCamera.AddComponent<UIViewport>();
		viewport.topLeft = Obj("ViewTopLeft").transform;
		viewport.topLeft.position = new Vector3(-0.5f, 0.5f, 0);
		viewport.bottomRight = Obj("ViewBottomRight").transform;
		viewport.bottomRight.position = new Vector3(0.5f, -0.5f, 0);

		UIController ui = Add<UIController>("UI");
		// The starting text matches PlayerStats.Money of 10 as ToReadableString writes it below a
		// million.
		ui.MoneyLabel = Label("Money", null, "10.00");
		// Range(1, 8) yields the ids 1 to 8, so GeneratorsList[k] holds generator k + 1.
		ui.GeneratorsList = Enumerable.Range(1, 8).Select(Generator).ToArray();

		BackButtonMenu back = Add<BackButtonMenu>("BackButtonMenu");
		// Set before Menu runs, because each menu's open button queues Blackscreen.PlayForward.
		back.Blackscreen = Add<TweenColor>("DarkScreen");
		back.AllMenusList = new[] { Menu("Boosters", back.Blackscreen), Menu("Shop", back.Blackscreen) };
		GameObject boosters = back.AllMenusList[0].gameObject, shop = back.AllMenusList[1].gameObject;
		// Boosters 1 to 8 come first, then 0 and 9. Through Booster, id 3 triples the revenue of
		// GeneratorsList[2], id 0 doubles revenue and sets a 0.9 speed multiplier, and id 9 takes
		// neither.
		ui.BoostersList = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 0, 9 }.Select(id => Booster(id, ui.GeneratorsList, boosters)).ToArray();
		SoftReset reset = Add<SoftReset>("SoftReset", boosters);
		reset.DescriptionLabel = Label("SoftResetDescription", reset.gameObject);
		reset.Confirm = Label("SoftResetConfirm", reset.gameObject);
		// Only the two time purchases get a warning label; Donate has none.
		Purchase("Time1", "com.belralio.clicker.time1", shop).Warning = Label("Time1Warning", shop, "Buy a generator first");
		Purchase("Time2", "com.belralio.clicker.time2", shop).Warning = Label("Time2Warning", shop, "Buy a generator first");
		Purchase("Donate", "com.belralio.clicker.donation", shop);

		BuildingQuantity tenUnits = Achievement<BuildingQuantity>(1, "Ten of the first generator");
		tenUnits.AttachedGenerator = ui.GeneratorsList[0];
		tenUnits.Requirement = 10;
		TotalMoneyGathered thousand = Achievement<TotalMoneyGathered>(2, "A thousand earned");
		thousand.Requirement = 1000;
		ui.AchievementsList = new AchievementBasic[] { tenUnits, thousand };

		GameObject advisor = Obj("Advisor");
		AdvisorManager manager = advisor.AddComponent<AdvisorManager>();
		advisor.AddComponent<UIEventTrigger>();
		manager.TweenObj = advisor.AddComponent<TweenPosition>();
		manager.AdvisorSprite = advisor.AddComponent<UISprite>();
		manager.Darken = Add<TweenColor>("AdvisorDarken");
		manager.Message = Label("AdvisorMessage", advisor);
		manager.SpritePrefix = "advisor";
		manager.Animationslengths = new[] { 6, 4, 8, 10 };
		Savemanager save = Add<Savemanager>("Savemanager");
		// The skip buttons are children of the advisor, so they are inactive whenever it is.
		save.Tutorialskip = Add<UIButton>("Skip1", advisor);
		save.Tutorialskip2 = Add<UIButton>("Skip2", advisor);
		save.Tutorialskip3 = Add<UIButton>("Skip3", advisor);
		save.Arrow1 = Arrow("Arrow1");
		save.Arrow2 = Arrow("Arrow2");
		save.Arrow3 = Arrow("Arrow3");
		Add<DropTutorials>("ReplayTutorial");

		Add<GratzPanelController>("Gratz").Label = Label("GratzLabel", null);
		NichosiController nichosi = Add<NichosiController>("Nichosi");
		nichosi.Nichosi = Add<ParticleSystem>("NichosiParticles", nichosi.gameObject);
		nichosi.SuperNichosi = Add<ParticleSystem>("SuperNichosiParticles", nichosi.gameObject);
		SoundPlayer sound = Add<SoundPlayer>("Sound");
		sound.SourcesList = Enumerable.Range(1, 4).Select(i => Add<AudioSource>("Source" + i, sound.gameObject)).ToArray();
		sound.Clips = new[] { "buy", "bigbuy", "hugebuy" }.Select(clip => new AudioClip { name = clip }).ToArray();
		Sprite("Music", null, "music").gameObject.AddComponent<MusicButtonController>();

		// The checker comes before the window's buttons, so the Escape that opens the window does not reach them.
		ExitButtonChecker checker = Add<ExitButtonChecker>("ExitChecker");
		checker.ExitWindow = Obj("ExitWindow");
		Label("ExitQuestion", checker.ExitWindow, "Quit the game?");
		foreach (bool yes in new[] { true, false })
		{
			// Yes is built first with Exit true, then No with Exit false; each label also carries
			// the ExitButton that handles its click.
			ExitButton button = Label(yes ? "Yes" : "No", checker.ExitWindow, yes ? "Yes" : "No").gameObject.AddComponent<ExitButton>();
			button.Exit = yes;
			button.ExitWindow = checker.ExitWindow;
		}
		// Hidden only after its question and buttons exist. While the window is off, Wake skips
		// the ExitButton scripts under it, so they wake when the window is first shown.
		checker.ExitWindow.SetActive(false);
	}

	/// <summary>
	/// i is 1-based and picks row i - 1: Generator(2) takes cost 60, revenue 20, a 3 second
	/// interval and a 1.15 cost factor. The cost strings go through BigNumber's invariant parse, so
	/// Generator(7) reads 1.5e7 as 15000000 and its cost label shows "15.000 million", while
	/// Generator(1) shows "5.00".
	/// </summary>
	static GeneratorScript Generator(int i)
	{
		var row = GeneratorTable[i - 1];
		GameObject go = Obj("Generator" + i);
		GeneratorScript g = go.AddComponent<GeneratorScript>();
		go.AddComponent<UISprite>().spriteName = "generator" + i;
		GeneratorAnimationModule animation = go.AddComponent<GeneratorAnimationModule>();
		animation.IdleFrames = 4;
		animation.ClickFrames = 3;
		g.IdNum = i;
		g.BaseCost = row.cost;
		g.BaseRevenue = row.revenue;
		g.RevenueInterval = g.BaseInterval = row.interval;
		g.CostIncrementPercent = row.increment;
		// Only generator 1 starts active.
		g.IsActive = i == 1;
		g.NameLabel = Label("Name" + i, go, "Generator " + i);
		g.QuantityLabel = Label("Quantity" + i, go, "0");
		g.RevenueLabel = Label("Revenue" + i, go);
		g.TimeLeftLabel = Label("TimeLeft" + i, go);
		g.CostLabel = Label("Cost" + i, go, ((BigNumber)row.cost).ToReadableString());
		g.PuRevenueLabel = Label("PuRevenue" + i, go);
		g.CPSLabel = Label("CPS" + i, go);
		g.CPSTextLabel = Label("CPSText" + i, go, "per second");
		g.CPSpuLabel = Label("CPSpu" + i, go);
		g.Progress = Add<UIProgressBar>("Progress" + i, go);
		g.Background = Sprite("Background" + i, go, "generator_background");
		g.ProgressOverlay = Sprite("Overlay" + i, go, "progress_overlay");
		g.ThumbAux = Sprite("Thumb" + i, go, "progress_thumb").gameObject;
		g.Money = Add<ParticleSystem>("MoneyParticles" + i, go);
		g.Money2 = Add<ParticleSystem>("Money2Particles" + i, go);
		g.ProgressPing = Add<ParticleSystem>("PingParticles" + i, go);
		g.ProgressPing2 = Add<ParticleSystem>("Ping2Particles" + i, go);
		g.Buybutton = Add<UIButton>("Buy" + i, go);
		// A click on the buy button runs g.Buy through the button's onClick list.
		g.Buybutton.onClick.Add(new EventDelegate(g.Buy));
		return g;
	}

	/// <summary>
	/// The menu is a bare tween object that boosters and purchases are parented to. Its open button
	/// is a separate root label showing the name, and a click plays the dark screen forward and
	/// then the menu.
	/// </summary>
	static TweenPosition Menu(string name, TweenColor darkScreen)
	{
		TweenPosition menu = Add<TweenPosition>(name + "Menu");
		UIButton open = Label("Open" + name, null, name).gameObject.AddComponent<UIButton>();
		open.onClick.Add(new EventDelegate(darkScreen.PlayForward));
		open.onClick.Add(new EventDelegate(menu.PlayForward));
		return menu;
	}

	static BoosterButton Booster(int id, GeneratorScript[] generators, GameObject menu)
	{
		GameObject go = Obj("Booster" + id, menu);
		BoosterButton booster = go.AddComponent<BoosterButton>();
		go.AddComponent<UIButton>();
		booster.BoosterId = id;
		booster.NameLabel = Label("BoosterName" + id, go);
		booster.DescriptionLabel = Label("BoosterDescription" + id, go);
		booster.CostLabel = Label("BoosterCost" + id, go, "13 hero coins");
		booster.CurrentLabel = Label("BoosterCurrent" + id, go);
		if (id == 0)
		{
			booster.RevenueMultiplier = 2;
			booster.SpeedMultiplier = 0.9f;
		}
		else if (id < 9)
		{
			booster.RevenueMultiplier = 3;
			// Id 1 affects GeneratorsList[0], and so on up to id 8; ids of 9 and above get no
			// multiplier here.
			booster.GeneratorAffected = generators[id - 1];
		}
		return booster;
	}

	/// <summary>
	/// The price label shows three dots until something else writes to it; iapCode is the store id
	/// handed to DonateBuy.
	/// </summary>
	static DonateBuy Purchase(string name, string iapCode, GameObject menu)
	{
		GameObject go = Obj(name, menu);
		go.AddComponent<UIButton>();
		DonateBuy buy = go.AddComponent<DonateBuy>();
		buy.iapCode = iapCode;
		buy.Costlabel = Label(name + "Price", go, "...");
		return buy;
	}

	/// <summary>
	/// Name is the key that Savemanager.Start looks up in PlayerStats.AchievementsStatus, so
	/// achievements sharing a name are marked earned together. The sprite starts dark grey at full
	/// alpha.
	/// </summary>
	static T Achievement<T>(int i, string name) where T : AchievementBasic, new()
	{
		GameObject go = Obj("Achievement" + i);
		T achievement = go.AddComponent<T>();
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = "achievement";
		sprite.color = new Color(0.3f, 0.3f, 0.3f);
		achievement.Name = name;
		achievement.NameLabel = Label("AchievementName" + i, go, name);
		return achievement;
	}

	static GameObject Arrow(string name)
	{
		GameObject arrow = Sprite(name, null, "arrow").gameObject;
		arrow.SetActive(false);
		return arrow;
	}
}
