using UnityEngine;
using System.Collections;
using System;

public class DonateBuy : MonoBehaviour {
	public string iapCode;
	public UILabel Warning;
	public UILabel Costlabel;
	private UIController UIlink;

	void Awake ()
	{
		// Enables the button once billing reports ready, whatever state is passed, after Start has
		// disabled it.
		Unibiller.onBillerReady += ((state) =>GetComponent<UIButton>().isEnabled = true );
	}
	// Use this for initialization
	IEnumerator Start () {
		UIlink = FindObjectOfType<UIController> ();
		GetComponent<UIButton>().isEnabled = false;
		
		// Polls every frame until billing is initialised. An unknown iapCode leaves the price
		// label unchanged.
		while (!Unibiller.Initialised) {
			yield return null;
		}
		
		PurchasableItem item = Unibiller.GetPurchasableItemById(iapCode);
		if (item == null) {
			yield break;
		}
		Costlabel.text = item.localizedPriceString;
	}

	void Update(){
		// For these two items this runs every frame and overrides any other enabling, so the
		// button stays disabled until a generator is active.
		if (iapCode == "com.belralio.clicker.time1" || iapCode == "com.belralio.clicker.time2") { //If the purchasable items are 1 and 2 hours, then check if there is at least one generator already bought
			foreach (GeneratorScript generator in UIlink.GeneratorsList){
				if (generator.IsActive) {
					GetComponent<UIButton>().isEnabled = true;
					 //If there's at least one already activated, the button will be enabled and the warning label will disappear
					if (Warning != null)
						Warning.enabled = false;
					return;
				}
			}
			
			GetComponent<UIButton>().isEnabled = false;// If there's no generator activated, the button is disabled and the warning label appears
			if (Warning != null)
				Warning.enabled = true;
		}
	}
	
	void OnClick ()
	{
		Unibiller.initiatePurchase(iapCode, String.Empty);
	}
}
