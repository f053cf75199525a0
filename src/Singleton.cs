using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	static T instance;

	/// <summary>
	/// The instance recorded by InitInstance, else the scene's.
	/// </summary>
	public static T Instance
	{
		get { return instance != null ? instance : FindObjectOfType<T> (); }
	}

	protected void InitInstance ()
	{
		instance = (T)this;
		AfterInitInstance ();
	}

	public virtual void AfterInitInstance ()
	{
	}
}
