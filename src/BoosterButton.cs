/*
 * Sells a booster for hero coins: a click checks unused coins against Cost, spends them, rescales
 * every generator's revenue to the new balance, then applies the booster. Booster 0 scales all
 * generators, booster 9 adds to click power, and any other id scales GeneratorAffected. Apply then
 * counts the purchase, raises prices and refreshes labels and UI.
 */
using UnityEngine;

public class BoosterButton : MonoBehaviour {
	public UILabel NameLabel, DescriptionLabel, CostLabel, CurrentLabel;
	public int BoosterId;
	public BigNumber Cost = 13;
	public float RevenueMultiplier = 1, SpeedMultiplier = 1, CostIncrement = 13;
	public int currentAmount;
	public GeneratorScript GeneratorAffected;
	private UIController UILink;
	
	void Start ()
	{
		NameLabel.text = TranslationManager.Instance.GetTranslation("Generator_"+BoosterId+"_Booster_Name");
		DescriptionLabel.text = TranslationManager.Instance.GetTranslation("Generator_"+BoosterId+"_Booster_Description");
		UILink = FindObjectOfType<UIController> ();
	}
	
	void OnClick ()
	{
		if (PlayerStats.UnusedHeroCoins >= Cost) {

			BigNumber OldUnusedHeroCoins = PlayerStats.UnusedHeroCoins; //This is used to update the revenues by applying the new coins multiplication
			PlayerStats.UnusedHeroCoins -= Cost;
			PlayerStats.UsedHeroCoins += Cost;
			foreach (var g in UILink.GeneratorsList){
				// Revenue carries a (coins + 50) * 2 factor, so dividing by the old one and
				// multiplying by the new swaps it; e.g. 150 coins minus a cost of 50 turns 400
				// into 200, halving revenue 1000 to 500.
				g.currentRevenue = (g.currentRevenue/((OldUnusedHeroCoins + 50) * 2)) * ((PlayerStats.UnusedHeroCoins+50) * 2); //We update the revenues with the new coin formula
			}
			
			Apply ();
		}

	}
	
	public void Apply () {

		if (BoosterId == 0) {
			foreach (var g in UILink.GeneratorsList){
					g.currentRevenue *= RevenueMultiplier;
					g.Intervalremaining *= SpeedMultiplier;
					g.RevenueInterval *= SpeedMultiplier;
			}
		} else if (BoosterId == 9) {
			PlayerStats.Clickpower += RevenueMultiplier;
		} else {
			GeneratorAffected.currentRevenue *= RevenueMultiplier;
			GeneratorAffected.Intervalremaining *= SpeedMultiplier;
			GeneratorAffected.RevenueInterval *= SpeedMultiplier;
		}

		
		
		PlayerStats.HeroicBoosters [BoosterId]++;
		// Ids 1 to 8 share a price: buying one quadruples the cost of the first eight BoostersList
		// entries, while ids 0 and 9 multiply only their own cost by CostIncrement.
		if (BoosterId < 9 && BoosterId > 0)
		{
			for (int i = 0;  i < 8 ; i++)
			{
				UILink.BoostersList[i].Cost *= 4; 
				UILink.BoostersList[i].CostLabel.text = UILink.BoostersList[i].Cost.ToReadableString() + " " + TranslationManager.Instance.GetTranslation("Of_Carryovers");
			}
		}
		else
		{
			Cost *= CostIncrement;
			CostLabel.text = Cost.ToReadableString() + " " + TranslationManager.Instance.GetTranslation("Of_Carryovers");
		}
		CurrentLabel.text = TranslationManager.Instance.GetTranslation("Booster_applied")+ PlayerStats.HeroicBoosters [BoosterId];
		UILink.RefreshUI();
	}
	public void Availability(){
		if (PlayerStats.UnusedHeroCoins >= Cost) {
			this.GetComponentInChildren<UIButton> ().isEnabled = true;
		} else {
			this.GetComponentInChildren<UIButton> ().isEnabled = false;
		}
	}

}
