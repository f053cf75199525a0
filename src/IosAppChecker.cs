using UnityEngine;

public class IosAppChecker : MonoBehaviour {
	
	/// <summary>
	/// Always returns defaultValue; theAppSCheme is not examined.
	/// </summary>
	public static bool IsAppExist(string theAppSCheme, bool defaultValue = false)
	{
		return defaultValue;
	}
}
