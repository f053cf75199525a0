using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the example's scene anew, on stand-ins set back to having ads and an unpaid store.
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		PlayerLoop.Unload ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Chartboost.noAd = AdMob.noAd = Advertisement.noAd = AmazonStore.answersPaid = false;
		foreach (Type network in new[] { typeof (Chartboost), typeof (AdMob) })
		{
			foreach (FieldInfo field in network.GetFields (BindingFlags.Static | BindingFlags.NonPublic))
			{
				field.SetValue (null, null);
			}
		}
		Console.SetOut (log);
	}

	protected string Log
	{
		get { return log.ToString (); }
	}

	// Loads the scene, with a receiver of the messages that the scripts send to "InAppControl".
	protected static Receiver Load ()
	{
		Program.BuildScene ();
		return GameObject.Find ("InAppControl").AddComponent<Receiver> ();
	}

	protected static T Find<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	// Reads a serialized or private field, as the engine's inspector would show it.
	protected static T Field<T> (object component, string name)
	{
		return (T)component.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (component);
	}

	protected static void Run (float seconds)
	{
		for (int step = 0; step < Math.Round (seconds / 0.05f); step++)
		{
			PlayerLoop.Step (0.05f);
		}
	}

	public virtual void Dispose ()
	{
		Console.SetOut (console);
	}
}

public class Receiver : MonoBehaviour
{
	public readonly List<object> messages = new List<object> ();

	void RVviewChange (bool isOk)
	{
		messages.Add (isOk);
	}

	void ResivedTransaction (GooglePurchaseTemplate transaction)
	{
		messages.Add (transaction.SKU);
	}
}

public class SceneTests : SceneTest
{
	[Fact]
	public void RandomPictureTakesSpriteAndBothColoursFromOneIndex ()
	{
		// Reloaded a few times, so that an index other than the sprite's shows.
		for (int load = 0; load < 10; load++)
		{
			PlayerLoop.Unload ();
			Load ();
			ImageRndSellect picture = Find<ImageRndSellect> ("ImageRndSellect");
			int id = Array.IndexOf (Field<Sprite[]> (picture, "sprites"), picture.GetComponent<Image> ().sprite);
			Assert.InRange (id, 0, 2);
			Assert.Equal (Field<Color[]> (picture, "textColors")[id], Field<Text> (picture, "text").color);
			Assert.Equal (Field<Color[]> (picture, "textShadowColors")[id], Field<Text> (picture, "textShadow").color);
		}
	}

	[Fact]
	public void InstanceGivesTheScenesComponent ()
	{
		Load ();
		Assert.Same (Find<CommercialController> ("CommercialController"), CommercialController.Instance);
		Assert.Same (Find<InAppAmazon> ("InAppControl"), InAppAmazon.Instance);
	}

	[Fact]
	public void IosAppCheckReturnsTheCallersDefault ()
	{
		Assert.True (IosAppChecker.IsAppExist ("app://", true));
		Assert.False (IosAppChecker.IsAppExist ("app://"));
	}
}
