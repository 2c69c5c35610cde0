/*
 * Holds one listed app's details (package name, display name, image and download URLs, and a
 * factor) as a Unity component, and works out whether that app is installed. Setting PackageName
 * queries Android's package manager at once and stores the answer in IsActive. Setting
 * TextureImage builds a Sprite from the texture and stores it in AppIcon. IsActive and AppIcon can
 * also be set directly, but a later PackageName or TextureImage assignment overwrites them.
 */
using UnityEngine;
using System;


[SerializeField]
public class GameData : MonoBehaviour {
	 private int factor;
	 private string packageName;
	 private string displayName;
	 private string appIconUrl;
	 private string smallImageUrl;
	 private string largeImageUrl;
	 private string downloadUrl;
	private bool isActive;

	private Texture2D textureImage;
	private Sprite appIcon;





	public int Factor
	{
		get
		{
			return factor;
		}
		set
		{
			factor = value;
		}
	}





	
	public string PackageName
	{
		get
		{
			return packageName;
		}
		set
		{
			packageName = value;
			// The installed check runs on every assignment, so IsActive reflects the latest
			// package name unless it is set afterwards.
			isActive = IsAppInstalled(packageName);
		}
	}





	
	public string DisplayName
	{
		get
		{
			return displayName;
		}
		set
		{
			displayName = value;
		}
	}





	
	public string AppIconUrl
	{
		get
		{
			return appIconUrl;
		}
		set
		{
			appIconUrl = value;
		}
	}





	
	public string SmallImageUrl
	{
		get
		{
			return smallImageUrl;
		}
		set
		{
			smallImageUrl = value;
		}
	}





	
	public string LargeImageUrl
	{
		get
		{
			return largeImageUrl;
		}
		set
		{
			largeImageUrl = value;
		}
	}





	
	public string DownloadUrl
	{
		get
		{
			return downloadUrl;
		}
		set
		{
			downloadUrl = value;
		}
	}

	public bool IsActive {
				get {
					return this.isActive;
				}
				set {
					isActive = value;
				}
		}
	public Texture2D TextureImage{

		get {
				return this.textureImage;
			}
			set {
				textureImage = value;

			// The texture must be non-null because its size is read here. The sprite covers the
			// whole texture, with its pivot at the bottom-left corner and 1 pixel per world unit.
			Rect rec = new Rect(0,0,this.textureImage.width,this.textureImage.height);
			AppIcon = Sprite.Create(textureImage,rec,new Vector2 (0, 0), 1f);
			}
	}

	public Sprite AppIcon {
				get {
					return appIcon;
				}
				set {
					appIcon = value;
				}
		}

	//This method is used to know if the app with the respective package name is installed on the phone or not
		public bool IsAppInstalled(string bundleID){
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity"); 
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager"); 
		
		Debug.Log(" ********LaunchOtherApp " );
		
		AndroidJavaObject launchIntent = null; 
		try 
		{ 
			// Android returns null when the package has no launchable activity, so an app
			// installed without a launcher entry also counts as not installed. An exception is
			// logged and leaves the intent null, which gives the same result.
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID); 
		}
		catch(Exception ex)
		{
			Debug.Log("exception"+ex.Message); 
		}
		// The Java references are released here, once the intent lookup no longer needs them.
		up.Dispose();
		ca.Dispose();
		packageManager.Dispose();
		
		//no launch intent means the app is not installed
		if(launchIntent == null)
		{
			return false;
			}       
		else
		{
			launchIntent.Dispose();
			return true;
		}
		}
	}//game data class 
