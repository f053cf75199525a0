/*
 * Decides whether the player is in an allowed region and stores a positive answer in PlayerPrefs
 * under CountryTest. StartCountryCheck accepts the stored flag or a matching system language;
 * otherwise it schedules restart. restart fetches a web page and searches its SET-COOKIE and
 * LOCATION response headers for any allowedCountry substring. A failed check schedules restart
 * again after 3 seconds, so the loop runs until a check passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountryTest : MonoBehaviour 
{ 
	[SerializeField] string[] allowedCountry;
	public bool isCountryAwailable {get; protected set;}
	[SerializeField] SystemLanguage[] allowedLanguage;

	IEnumerator GetHtmlFromUri(string resource, string contain)
	{
		WWW web = new WWW(resource);
		
		while (!web.isDone)
		{
			yield return null;
		}
		// A response of 80 characters or fewer, or one without the marker text, counts as not
		// allowed.
		if (web.text.Length > 80 && web.text.Contains (contain))
		{
			string redirection = null;
			if (web.responseHeaders.TryGetValue("SET-COOKIE", out redirection))
			{
				Debug.Log("redirection: " + redirection);
				foreach (string allowedStr in allowedCountry)
				{
					if (redirection.Contains(allowedStr))
					{
						PlayerPrefs.SetInt("CountryTest", 1);
						isCountryAwailable = true;
						break;
					}
				}
			}
			if (web.responseHeaders.TryGetValue("LOCATION", out redirection))
			{
				Debug.Log("redirection: " + redirection);
				foreach (string allowedStr in allowedCountry)
				{
					if (redirection.Contains(allowedStr))
					{
						PlayerPrefs.SetInt("CountryTest", 1);
						PlayerPrefs.Save();
						isCountryAwailable = true;
						break;
					}
				}
			}
		}
		else
		{
			isCountryAwailable = false;
		}
		Debug.Log("isCountryAwailable : " + isCountryAwailable);
		// Cancels any pending restart before deciding whether to schedule another, so only one
		// retry is queued.
		CancelInvoke ();
		if(!isCountryAwailable)
		{
			Invoke("restart", 3);
		}
		else {
			EndNetworkCheck();
		}
	}

	public void StartCountryCheck() {
		// A stored 1 skips both the language check and the network check.
		if(PlayerPrefs.GetInt("CountryTest",0) == 1) {
			isCountryAwailable = true;
			return ;
		}

		SystemLanguage countryTag = Application.systemLanguage;
		foreach (SystemLanguage language in allowedLanguage)
		{
			if (countryTag == language)
			{
				isCountryAwailable = true;
				PlayerPrefs.SetInt("CountryTest", 1);
				Debug.Log ("countryTag: " + countryTag);
				break;
			}
		}

		if(!isCountryAwailable)
		{
			Invoke("restart", 1);
		}
	}

	public void EndNetworkCheck() {
		CancelInvoke ();
	}

	private void restart() {
		StartCoroutine(GetHtmlFromUri("http://google.com", "schema.org/WebPage"));
	}

}
