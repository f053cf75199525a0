using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part: loads the scene that the scripts expect, calls each feature where the game's
// own buttons and scripts would, and runs the player loop.
public static class Program
{
	public static void Main ()
	{
		BuildScene ();
		CountryTest countryTest = GameObject.Find ("CountryTest").GetComponent<CountryTest> ();
		CrossPromoBtn crossPromo = GameObject.Find ("CrossPromoBtn").GetComponent<CrossPromoBtn> ();
		CommercialController commercial = CommercialController.Instance;
		countryTest.StartCountryCheck ();
		commercial.ShowBanner ();
		Debug.Log ("IsRewardVideoAwailable: " + commercial.IsRewardVideoAwailable ());
		Debug.Log ("ShowRewardVideo: " + commercial.ShowRewardVideo (isWatched => Debug.Log ("Rewarded video watched: " + isWatched)));
		Debug.Log ("ShowRewardVideo: " + commercial.ShowRewardVideo ());
		commercial.ShowUpInterstitial (0.5f, 2f);
		InAppAmazon.Instance.InitInApp ();
		InAppAmazon.Instance.PurchaceConsumable (InAppAmazon.PURCHASE_s_1, (sku, didSucceed) => Debug.Log ("Purchase " + sku + ": " + didSucceed));
		Debug.Log ("IsAppExist: " + IosAppChecker.IsAppExist ("app://", true));
		for (int step = 1; step <= 80; step++)
		{
			PlayerLoop.Step (0.05f);
			if (step % 20 == 0)
			{
				Debug.Log (step / 20 + " s: country check " + countryTest.isCountryAwailable + ", cross-promotion button shown " + crossPromo.GetComponent<Button> ().enabled);
			}
		}
		commercial.HideBanner ();
	}

	// Builds the scene as a scene load does: serialized fields are set before the objects wake.
	public static void BuildScene ()
	{
		GameObject inAppControl = new GameObject ("InAppControl");
		inAppControl.AddComponent<InAppAmazon> ();
		new GameObject ("CommercialController").AddComponent<CommercialController> ();

		GameObject country = new GameObject ("CountryTest");
		country.SetActive (false);
		CountryTest countryTest = country.AddComponent<CountryTest> ();
		Serialize (countryTest, "allowedCountry", new[] { "RU", "UA", "BY" });
		Serialize (countryTest, "allowedLanguage", new[] { SystemLanguage.Russian, SystemLanguage.Ukrainian, SystemLanguage.Belarusian });

		GameObject promo = new GameObject ("CrossPromoBtn");
		promo.SetActive (false);
		promo.AddComponent<Image> ();
		promo.AddComponent<Button> ();
		promo.AddComponent<ParticleSystem> ();
		promo.AddComponent<Animation> ();
		GameObject offerwall = new GameObject ("Offerwall");
		CrossPromoBtn crossPromo = promo.AddComponent<CrossPromoBtn> ();
		crossPromo.countryTest = countryTest;
		crossPromo.offerwallMeshRenderer = offerwall.AddComponent<MeshRenderer> ();
		crossPromo.offerwallBoxCollider = offerwall.AddComponent<BoxCollider> ();

		GameObject picture = new GameObject ("ImageRndSellect");
		picture.SetActive (false);
		picture.AddComponent<Image> ();
		ImageRndSellect imageRndSellect = picture.AddComponent<ImageRndSellect> ();
		Serialize (imageRndSellect, "sprites", new[] { new Sprite (), new Sprite (), new Sprite () });
		Serialize (imageRndSellect, "textColors", new[] { new Color (1, 0, 0, 1), new Color (0, 1, 0, 1), new Color (0, 0, 1, 1) });
		Serialize (imageRndSellect, "textShadowColors", new[] { new Color (0.5f, 0, 0, 1), new Color (0, 0.5f, 0, 1), new Color (0, 0, 0.5f, 1) });
		Serialize (imageRndSellect, "text", new GameObject ("Text").AddComponent<Text> ());
		Serialize (imageRndSellect, "textShadow", new GameObject ("TextShadow").AddComponent<Text> ());

		country.SetActive (true);
		promo.SetActive (true);
		picture.SetActive (true);
		Debug.Log ("Scene loaded");
	}

	static void Serialize (object component, string field, object value)
	{
		component.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (component, value);
	}
}
