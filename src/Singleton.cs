using UnityEngine;

/// <summary>
/// Base of the game's managers: Instance is the live object of T. Awake registers it; asked before
/// that (or after a scene load has destroyed the one registered), Instance looks the object up.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T), true);
			}
			return instance;
		}
	}

	protected void Awake()
	{
		instance = this as T;
	}
}
