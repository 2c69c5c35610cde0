using UnityEngine;

/// <summary>
/// Keeps one copy of its GameObject alive across scene loads.
/// </summary>
public class MyPersistentThing : MonoBehaviour {



	// Static singleton property
	public static MyPersistentThing Instance;
	
	/// <summary>
	/// The first copy survives scene loads; any later copy deletes itself immediately.
	/// </summary>
	void Awake()
	{
		print("Instance is available "+Instance);
		
		// Is Instance valid?
		if(Instance)
		{
			// Destroy ourselves - there is already an instance existing.
			// We must use Destroy Immediate - this way there will be no two instances alive at any given time.
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			
			// Set our reference for outside objects to read
			Instance = this;
		}
	}
}
