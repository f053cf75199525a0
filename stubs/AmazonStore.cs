// Stand-in for the Amazon Appstore's in-app purchasing: answers at once, unpaid unless a test says otherwise.
using System;
using UnityEngine;

public static class AmazonStore
{
	// Set only by a test's own call: the store answers paid.
	public static bool answersPaid;

	public static void Purchase (string sku, Action<bool> onResult)
	{
		Debug.Log ("Amazon store: " + sku + (answersPaid ? " paid" : " unpaid"));
		onResult (answersPaid);
	}
}
