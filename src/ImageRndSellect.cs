/*
 * Picks one random index on Awake and applies it to the Image sprite and, when they are assigned,
 * to both text colors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ImageRndSellect : MonoBehaviour
{
	[SerializeField] Sprite[] sprites;
	[SerializeField] Color[] textColors, textShadowColors;
	[SerializeField] Text text;
	[SerializeField] Text textShadow;

	void Awake ()
	{
		// Integer Range excludes the maximum, so id is a valid sprites index; textColors and
		// textShadowColors need at least as many entries.
		int id = UnityEngine.Random.Range (0, sprites.Length);
		GetComponent<Image> ().sprite = sprites [id];
		if (text != null)
		{
			text.color = textColors [id];
		}
		if (textShadow != null)
		{
			textShadow.color = textShadowColors [id];
		}
	}
}
