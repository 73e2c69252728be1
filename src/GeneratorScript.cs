/*
 * Runs one purchasable generator: it holds the count owned, the cost of the next unit and the
 * revenue per cycle, and pays currentRevenue into PlayerStats each time a cycle of RevenueInterval
 * seconds completes. FixedUpdate advances the cycle every physics step, adding extra time banked
 * by OnClick, while ProductionBoost advances it by a lump of bonus seconds. Buy spends money for
 * up to PlayerStats.MassBuy units, refreshes the labels, summons Nichosi helpers and then calls
 * UpgradeGenerator, which raises revenue at every 50 units owned. Awake must run before any
 * purchase because it turns the string base values into BigNumber.
 */
using UnityEngine;
using System;

public class GeneratorScript : MonoBehaviour {

    public int IdNum = -1;
    public string BaseRevenue = "1";
    public string BaseCost = "0";
    public int Quantity = 0;
    public float RevenueInterval = 1f;
    public bool IsActive = false;
    public bool OnetimeActive = false;
    public bool Superspeed = false;
    public float CostIncrementPercent = 0f;
    /// <summary>
    /// Total price of the next PlayerStats.MassBuy units; FixedUpdate enables the buy button only
    /// when the player can pay all of it.
    /// </summary>
    public BigNumber CurrentSummedCost;
    public float BaseInterval = 1f;
    public UILabel NameLabel = null;
    public UILabel QuantityLabel = null;
    public UILabel RevenueLabel = null;
    public UILabel TimeLeftLabel = null;
    public UILabel CostLabel = null;
    public UILabel PuRevenueLabel = null;
    public UILabel CPSLabel = null;
    public UILabel CPSTextLabel = null;
    public UILabel CPSpuLabel = null;
    public static UILabel ClickCounterLabel = null;
    public UIProgressBar Progress = null;
    public UISprite Background = null;
    public UISprite ProgressOverlay = null;
    public GameObject ThumbAux = null;

    public BigNumber currentCost;
    public BigNumber currentRevenue;
    public float costreduction = 1f;
    public float IntervalSpeedup = 1f;
    /// <summary>
    /// Seconds left in the current cycle; RevenueInterval minus this is the time already done.
    /// </summary>
    public float Intervalremaining = 1f;
    public UIController UIcontrol;
    public UIButton Buybutton;
    public ParticleSystem Money;
    public ParticleSystem Money2;
    public ParticleSystem ProgressPing;
    public ParticleSystem ProgressPing2;
    /// <summary>
    /// Static, so clicks on every generator add to one shared count.
    /// </summary>
    public static int ClickCounter = 0;
    private float _accumulatedtime = 0;
    /// <summary>
    /// Seconds banked by clicks; FixedUpdate spends a 300th of the remaining bank each step.
    /// </summary>
    private float _bonustimecache = 0;
    private int _fullpasses;

    private NichosiController Nichosilink;
    public string Spriteoriginal;

    void Awake()
    {
        currentCost = (BigNumber)BaseCost;
        currentRevenue = (BigNumber)BaseRevenue;
        Intervalremaining = RevenueInterval;
        UIcontrol = FindObjectOfType<UIController>();
        Nichosilink = FindObjectOfType<NichosiController>();

    }
    void Start()
    {
        Money.gameObject.layer = 8;
        ProgressPing.gameObject.layer = 8;
        Money2.gameObject.layer = 8;
        ProgressPing2.gameObject.layer = 8;
        // Kept so Buy can put back the open sprite once the first unit is bought.
        Spriteoriginal = GetComponent<UISprite>().spriteName;
        if (Quantity < 1) {
            Background.depth = 9;
            GetComponent<UISprite>().spriteName = "Generator_closed";
        }
    }

    void OnClick()
    {
        if (Quantity > 0)
        {
            _bonustimecache += PlayerStats.Clickpower;
            if (!Superspeed) {
                ProgressPing.Emit(2);
            } else {
                ProgressPing2.Emit(3);
            }
        }
        ClickCounter++;
        // Once 667 clicks are reached, the ad services are tried in order and the first one ready
        // is shown; the count resets whether or not any ad played.
        if (ClickCounter >= 667)
        {
            Savemanager.Timetemp = System.DateTime.Now;
            if (AdColony.IsVideoAvailable ("YOUR_ADCOLONY_ZONE_ID"))
            {
                AdColony.ShowVideoAd ("YOUR_ADCOLONY_ZONE_ID");
            }
            else if (VungleAndroid.isVideoAvailable ())
            {
                VungleAndroid.playAd (false, string.Empty);
            }
            else if (UnityEngine.Advertisements.Advertisement.isReady ("defaultZone"))
            {
                UnityEngine.Advertisements.Advertisement.Show ("defaultZone", new UnityEngine.Advertisements.ShowOptions {
                    pause = true,
                    resultCallback = null
                });
            }
            ClickCounter = 0;
        }
    }

    public void Buy()
    {
        int massbuy = PlayerStats.MassBuy;
        float nextsummon = 1f;
        int bought = 0;
        int oldquantity = Quantity;
        // Every pass uses up one of the mass-buy count, even if the player cannot afford it, so
        // bought counts only the units actually bought.
        while (massbuy > 0) {
            if (PlayerStats.Money >= currentCost) {
                if (Quantity == 0) {
                    Background.depth = 0;
                    GetComponent<UISprite>().spriteName = Spriteoriginal;
                }
                Quantity++;
                PlayerStats.Money -= currentCost;
                // Keeps per-unit revenue fixed by dividing out the old count and multiplying by
                // the new one. With base 1: the first unit gives 1/1*1 = 1, the second 1/1*2 = 2,
                // the third 2/2*3 = 3.
                currentRevenue = (currentRevenue / Mathf.Max(Quantity - 1, 1)) * Mathf.Max(Quantity, 1);
                // CostIncrementPercent is used as a plain multiplier, not a percentage.
                currentCost *= CostIncrementPercent;
                BigNumber sum1 = currentCost;
                BigNumber sum2 = currentCost;
                // Adds up the next MassBuy prices as a geometric series. With cost 100, multiplier
                // 1.1 and MassBuy 3 this gives 100 + 110 + 121 = 331.
                for (int loopnum = 2; loopnum <= PlayerStats.MassBuy; loopnum++) {
                    sum2 *= CostIncrementPercent;
                    sum1 += sum2;
                }
                CurrentSummedCost = sum1;
                CostLabel.text = sum1.ToReadableString();
                QuantityLabel.text = Quantity.ToString();
                RevenueLabel.text = currentRevenue.ToReadableString();
                PuRevenueLabel.text = (currentRevenue / Quantity).ToReadableString();
                CPSLabel.text = (currentRevenue / RevenueInterval).ToReadableString();
                CPSpuLabel.text = (currentRevenue / RevenueInterval / Mathf.Max(Quantity, 1)).ToReadableString();
                UIcontrol.RecheckAchievements();
                bought++;
            }
            massbuy--;
        }

        if (PlayerStats.MassBuy < 10)
        {
            // Summons grow with the log of bought because nextsummon rises by 1.5 each time.
            // bought = 1 gives 1 summon and bought = 10 gives 6. bought = 0 gives none.
            while (nextsummon <= bought)
            {
                Nichosilink.SummonNichosi();
                nextsummon *= 1.5f;
            }
            // Integer division, so bought 1 to 7 gives sound 1 and bought 16 or more gives 4.
            SoundPlayer.Instance.Play(Mathf.Clamp(bought / 4, 1, 4), 0, 0, 1);

        }
        else if (PlayerStats.MassBuy < 25)
        {
            while (nextsummon <= bought)
            {
                Nichosilink.SummonNichosi();
                nextsummon *= 1.5f;
            }
            SoundPlayer.Instance.Play(Mathf.Clamp(bought / 12, 1, 4), 1, 2, 1);

        }
        else if (PlayerStats.MassBuy < 100)
        {
            while (nextsummon <= bought)
            {
                Nichosilink.SummonSuperNichosi();
                nextsummon *= 1.5f;
            }
            SoundPlayer.Instance.Play(Mathf.Clamp(bought / 12, 1, 4), 1, 2, 1);

        }
        else if (PlayerStats.MassBuy >= 100)
        {
            while (nextsummon <= bought)
            {
                Nichosilink.SummonSuperNichosi();
                nextsummon *= 1.5f;
            }
            SoundPlayer.Instance.Play(Mathf.Clamp(bought / 49, 1, 4), 2, 3, 1);

        }
        // oldquantity is passed so the upgrade counts only the 50-unit marks crossed during this
        // purchase.
        UpgradeGenerator(oldquantity);
    }

    public void ProductionBoost(float BonusTime)
    {
        if (Quantity < 1)
        {
            return;
        }
        // Adds the bonus to the time already done in this cycle. With an interval of 10, 4 seconds
        // left and a 25-second bonus: 25 + 6 = 31, giving 3 full cycles and 10 - 1 = 9 seconds
        // left.
        _accumulatedtime = BonusTime + RevenueInterval - Intervalremaining;
        _fullpasses = (int)(_accumulatedtime / RevenueInterval);
        // The pass count is worked out either way, but the timer only moves and money is only paid
        // when the generator is active.
        if (IsActive)
        {
            Intervalremaining = RevenueInterval - (_accumulatedtime % RevenueInterval);
            Progress.value = 1 - (Intervalremaining / RevenueInterval);
            TimeSpan t = TimeSpan.FromSeconds(Intervalremaining);
            TimeLeftLabel.text = String.Format("{0:D2} : {1:D2} : {2:D2}", t.Hours, t.Minutes, t.Seconds);
            PlayerStats.Money = PlayerStats.Money + (currentRevenue * _fullpasses);
            PlayerStats.TotalMoneySession = PlayerStats.TotalMoneySession + (currentRevenue * _fullpasses);
            PlayerStats.TotalMoneyEver = PlayerStats.TotalMoneyEver + (currentRevenue * _fullpasses);
            if (_fullpasses > 0)
            {
                Money2.Emit(IdNum);
            }

        }
    }

    public void FixedUpdate()
    {
        if (PlayerStats.Money < CurrentSummedCost) {
            Buybutton.isEnabled = false;
        } else {
            Buybutton.isEnabled = true;
        }
        if (!IsActive) {
            CPSLabel.enabled = false;
            CPSTextLabel.enabled = false;
        } else {
            CPSLabel.enabled = true;
            CPSTextLabel.enabled = true;
        }
        if (Quantity < 1)
        {
            return;
        }
        // A 300th of the click bank is spent this step, so a click's bonus drains away gradually
        // over later steps.
        float SuperspeedExt = (_bonustimecache / 300);
        if (IsActive)
        {
            _accumulatedtime = Time.fixedDeltaTime + RevenueInterval - Intervalremaining + SuperspeedExt;
        } else
        {
            // An inactive generator gets no real time, so only click bonus moves its cycle
            // forward.
            _accumulatedtime = RevenueInterval - Intervalremaining + SuperspeedExt;
        }
        // Superspeed starts when one step covers more than an eighth of a cycle; with a 0.02 s
        // step and a 0.1 s interval, 0.02 > 0.0125.
        if (Time.fixedDeltaTime + SuperspeedExt > (RevenueInterval / 8)) {
            Superspeed = true;
            ProgressOverlay.color = new Color(1f, 1f, 1f, 1f);
        } else {            
            Superspeed = false;
            // Below superspeed the overlay becomes more opaque as the step time and the click
            // bonus grow relative to the interval.
            ProgressOverlay.color = new Color(ProgressOverlay.color.r, ProgressOverlay.color.g, ProgressOverlay.color.b, ((Time.fixedDeltaTime) / (RevenueInterval / 2)) + (SuperspeedExt / (RevenueInterval / 12)));
        }
        _bonustimecache -= SuperspeedExt;
        _fullpasses = (int)(_accumulatedtime / RevenueInterval);
        // The remainder carries into the next cycle, so no time is lost when a step runs past the
        // cycle's end.
        Intervalremaining = RevenueInterval - (_accumulatedtime % RevenueInterval);
        if (!Superspeed)
        {
            Progress.value = 1 - (Intervalremaining / RevenueInterval);
            ThumbAux.SetActive(false);
        }
        else
        {
            // In superspeed the bar no longer shows the real cycle; it creeps forward at a 500th
            // of the true rate and emits a particle each time it wraps past 1.
            Progress.value += ((Time.fixedDeltaTime + SuperspeedExt) / (RevenueInterval)) / 500;
            if (Progress.value > (Progress.value % 1)) {
                Money2.Emit(IdNum);
            }
            Progress.value = Progress.value % 1;
            ThumbAux.SetActive(true);
        }
        TimeSpan t = TimeSpan.FromSeconds(Intervalremaining);
        TimeLeftLabel.text = String.Format("{0:D2} : {1:D2} : {2:D2}", t.Hours, t.Minutes, t.Seconds);
        // Pays one revenue per finished cycle, so a single step that finishes several cycles pays
        // for all of them.
        PlayerStats.Money = PlayerStats.Money + (currentRevenue * _fullpasses);
        PlayerStats.TotalMoneySession = PlayerStats.TotalMoneySession + (currentRevenue * _fullpasses);
        PlayerStats.TotalMoneyEver = PlayerStats.TotalMoneyEver + (currentRevenue * _fullpasses);
        if (_fullpasses > 0 && !Superspeed)
        {
            Money.Emit(IdNum);
        }
    }

    public void UpgradeGenerator(int oldquantity) {
        // Counts the multiples of 50 crossed; going from 48 to 102 units gives 2 - 0 = 2 steps, so
        // revenue is multiplied by 1.5 twice, 2.25 in all.
        int num = (Quantity / 50) - (oldquantity / 50);
        if (num > 0) {
            GratzPanelController.instance.AddEntry(NameLabel.text + TranslationManager.Instance.GetTranslation("Efficiency_increase"));
        }
        while (num > 0) {
            currentRevenue *= 1.5;
            num--;
        }
        // Called even when no threshold was crossed, so the UI is refreshed after every purchase.
        UIcontrol.RefreshUI();
    }
}
