/*
 * Drives the soft reset screen and performs the reset. Start loads two translated format strings
 * once. Each frame, Update fills both labels with the pending hero coin amount. On click, OnClick
 * banks the pending coins, resets the run values in PlayerStats, then asks the Savemanager to
 * restart.
 */
using UnityEngine;
using LitJson;

public class SoftReset : MonoBehaviour {

    public UILabel DescriptionLabel;
    public UILabel Confirm;
    string ConfirmText;
    string DescriptionText;

    string TextNumber;

    private void Start()
    {
        ConfirmText = TranslationManager.Instance.GetTranslation("SoftresetConfirm");
        DescriptionText = TranslationManager.Instance.GetTranslation("Softreset");
    }

    private void Update()
    {
        // Below one million, the text is cut to the floored value's text length minus three
        // characters; otherwise the full readable text is shown.
        if (PlayerStats.HeroCoinsAboutToEarn < new BigNumber("1e6"))
        {


            TextNumber = PlayerStats.HeroCoinsAboutToEarn.ToReadableString().Substring(0, PlayerStats.HeroCoinsAboutToEarn.Floor().ToReadableString().Length - 3);

            Confirm.text = string.Format(ConfirmText, TextNumber);

            DescriptionLabel.text = string.Format(DescriptionText, TextNumber);
        }
        else
        {
            TextNumber = PlayerStats.HeroCoinsAboutToEarn.ToReadableString();

            Confirm.text = string.Format(ConfirmText, TextNumber);
            DescriptionLabel.text = string.Format(DescriptionText, TextNumber);
        }
    }


    void OnClick()
    {
        // Must run before the add below so it keeps the total from before this reset.
        PlayerStats.HCLastsession = PlayerStats.HeroCoins;

        PlayerStats.HeroCoins += PlayerStats.HeroCoinsAboutToEarn;

        // Computed after the add so the new coins count as unused.
        PlayerStats.UnusedHeroCoins = PlayerStats.HeroCoins - PlayerStats.UsedHeroCoins;
        PlayerStats.HeroicBoosters = new int[10];

        PlayerStats.HeroCoinsAboutToEarn = 0;

        PlayerStats.Money = 10;

        PlayerStats.TotalMoneySession = 0;

        // Elapsed and skipped time are folded into the running total before both are zeroed.
        PlayerStats.TimePassedPrevious += PlayerStats.TimePassed + PlayerStats.TimeSkipped;
        PlayerStats.TimePassed = 0;

        PlayerStats.TimeSkipped = 0;
        PlayerStats.Clickpower = 0.3f;


        // Runs last, after every PlayerStats value is reset.
        FindObjectOfType<Savemanager>().ReStart();





    }





}
