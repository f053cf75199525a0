using UnityEngine;

public class IosAppChecker : MonoBehaviour {
	
	/// <summary>
	/// Always returns defaultValue; theAppScheme is not examined.
	/// </summary>
	public static bool IsAppExist(string theAppScheme, bool defaultValue = false)
	{
		return defaultValue;
	}
}
