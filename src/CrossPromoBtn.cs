/*
 * Shows a cross-promotion button or swaps it for an offerwall object. Awake picks the starting
 * state from a PlayerPrefs flag keyed by the bundle string. Check runs every second and hides the
 * button when that flag is 1 or countryTest reports the country unavailable. Otherwise it shows
 * the button again with its particles and animation; isShow keeps the animation from restarting
 * every second.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class CrossPromoBtn : MonoBehaviour 
{
	string bundle = "com.torritix.spiritrunonline";
	private Animation myAnimation;
	public CountryTest countryTest;

	public MeshRenderer offerwallMeshRenderer;
	public BoxCollider offerwallBoxCollider;
	private Image image;
	private Button button;
	private ParticleSystem particles;

	bool isShow = true;

	private void Awake()
	{
		image = gameObject.GetComponent<Image>();
		button = gameObject.GetComponent<Button>();
		particles = gameObject.GetComponentInChildren<ParticleSystem>();
		myAnimation = GetComponent<Animation>();

		// GetInt returns 0 for a missing key, so on a first run the button animation starts after
		// one second.
		if (PlayerPrefs.GetInt("cp"+bundle) == 1)
		{
			image.enabled = false;
			button.enabled = false;
			particles.Stop();
			offerwallMeshRenderer.enabled = true;
			offerwallBoxCollider.enabled = true;
		}
		else
		{
			offerwallMeshRenderer.enabled = false;
			offerwallBoxCollider.enabled = false;
			Invoke("ShowWithDelay",1f);
		}
		InvokeRepeating("Check",1f,1f);
	}

	void ShowWithDelay ()
	{
		myAnimation.Play(PlayMode.StopAll);
	}

	void Check ()
	{
		if(PlayerPrefs.GetInt ("cp"+bundle, 0) == 1 ||
			!countryTest.isCountryAwailable)
		{
			image.enabled = false;
			button.enabled = false;
			particles.Stop();
			offerwallMeshRenderer.enabled = true;
			offerwallBoxCollider.enabled = true;
			isShow = false;
		}
		else
		if(!isShow)
		{
			offerwallMeshRenderer.enabled = false;
			offerwallBoxCollider.enabled = false;
			isShow = true;
			image.enabled = true;
			button.enabled = true;
			particles.Play();
			myAnimation.enabled = true;
			myAnimation.Play(PlayMode.StopAll);
		}
	}
	
	
}
