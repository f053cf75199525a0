using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CountryTests : SceneTest
{
	const string Page = "<html itemscope itemtype=\"http://schema.org/WebPage\"><head><title>Search</title></head><body></body></html>";
	TcpListener listener;
	int requests;

	// A responder on 127.0.0.1 that stands in for the network; the WWW stand-in reaches it as its proxy.
	void Serve (string header, string body)
	{
		listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		byte[] reply = Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\n" + header + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
		Task.Run (() => {
			for (int i = 0; i < 10; i++)
			{
				using (TcpClient client = listener.AcceptTcpClient ())
				{
					requests += client.GetStream ().Read (new byte[4096], 0, 4096) > 0 ? 1 : 0;
					client.GetStream ().Write (reply, 0, reply.Length);
				}
			}
		});
	}

	public override void Dispose ()
	{
		listener?.Stop ();
		base.Dispose ();
	}

	static CountryTest StartCheck (string culture)
	{
		CultureInfo.CurrentUICulture = new CultureInfo (culture);
		Load ();
		CountryTest countryTest = Find<CountryTest> ("CountryTest");
		countryTest.StartCountryCheck ();
		return countryTest;
	}

	[Fact]
	public void StoredFlagPassesAtOnce ()
	{
		PlayerPrefs.SetInt ("CountryTest", 1);
		Assert.True (StartCheck ("").isCountryAwailable);
	}

	[Fact]
	public void AllowedLanguagePassesAndIsStored ()
	{
		Assert.True (StartCheck ("ru-RU").isCountryAwailable);
		Assert.Equal (1, PlayerPrefs.GetInt ("CountryTest"));
	}

	[Theory]
	[InlineData ("Set-Cookie: NID=1; CR=RU; path=/")]
	[InlineData ("Location: http://www.google.ru/?gws_rd=RU")]
	public void NetworkCheckAfterOneSecondFindsAllowedCountry (string header)
	{
		Serve (header, Page);
		CountryTest countryTest = StartCheck ("");
		Run (0.9f);
		Assert.Equal (0, requests);
		Run (0.2f);
		Assert.True (countryTest.isCountryAwailable);
		Assert.Equal (1, PlayerPrefs.GetInt ("CountryTest"));
	}

	[Theory]
	[InlineData ("Set-Cookie: CR=RU", "<html>no marker here, only a page that is long enough to be taken for a real one</html>")]
	[InlineData ("Set-Cookie: CR=US", Page)]
	public void FailedNetworkCheckIsTriedAgainThreeSecondsLater (string header, string body)
	{
		Serve (header, body);
		CountryTest countryTest = StartCheck ("");
		Run (1.1f);
		Assert.Equal (1, requests);
		Run (2.8f);
		Assert.Equal (1, requests);
		Run (0.2f);
		Assert.Equal (2, requests);
		Assert.False (countryTest.isCountryAwailable);
	}

	[Fact]
	public void CrossPromoButtonFollowsTheCountryCheckAndItsFlag ()
	{
		Load ();
		Run (1.05f);
		AssertButtonShown (false);
		PlayerPrefs.SetInt ("CountryTest", 1);
		Find<CountryTest> ("CountryTest").StartCountryCheck ();
		Run (1);
		AssertButtonShown (true);
		Assert.True (Find<Animation> ("CrossPromoBtn").isPlaying);
		CrossPromoBtn button = Find<CrossPromoBtn> ("CrossPromoBtn");
		PlayerPrefs.SetInt ("cp" + Field<string> (button, "bundle"), 1);
		Run (1);
		AssertButtonShown (false);
	}

	static void AssertButtonShown (bool shown)
	{
		CrossPromoBtn button = Find<CrossPromoBtn> ("CrossPromoBtn");
		Assert.Equal (shown, button.GetComponent<Image> ().enabled);
		Assert.Equal (shown, button.GetComponent<Button> ().enabled);
		Assert.Equal (shown, button.GetComponent<ParticleSystem> ().isPlaying);
		Assert.Equal (!shown, button.offerwallMeshRenderer.enabled);
		Assert.Equal (!shown, button.offerwallBoxCollider.enabled);
	}
}
