/*
 * Keeps one instance across scene loads; any later copy destroys its own GameObject.
 */
using UnityEngine;

public class CustomDonotDestroyOnLoad : MonoBehaviour {
	public static CustomDonotDestroyOnLoad instance = null;

	public static CustomDonotDestroyOnLoad Instance
	{
		get{ 
			return instance;
		}
	}

	void Awake()
	{
		if (instance != null && instance != this) 
		{
			Destroy (gameObject);
		}
		else 
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
}
