/*
 * Rebuilds a leaderboard list from a list of player dictionaries. Old rows are cleared, the
 * content is sized to fit every row, and each new row gets a name, a score, a medal for its rank
 * and a profile picture.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DynamicScrollViewContent : MonoBehaviour
{ 
	/// <summary>
	/// Set in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static DynamicScrollViewContent instance;
	
	public RectTransform scrollViewContent;

	public int itemAmount;

	public GameObject scrollItem;

	public Sprite[] medalImages;
	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
	}

	/// <summary>
	/// Each entry must be a Dictionary&lt;string, object&gt; whose user dictionary holds name and
	/// id strings, next to a score; any other shape throws on the casts.
	/// </summary>
	public void RefreshScrollView (List<object> allPlayerData)
	{
		foreach (Transform child in scrollViewContent.transform) {
			Destroy (child.gameObject);
		}
		float itemHeight = scrollItem.GetComponent<RectTransform> ().rect.height;
		
		// 4 rows with a prefab height of 50 give a height of 200.
		scrollViewContent.sizeDelta = new Vector2 (scrollViewContent.sizeDelta.x, allPlayerData.Count * itemHeight);
		scrollViewContent.anchoredPosition = new Vector2 (scrollViewContent.anchoredPosition.x,0);
		for (int i = 0; i < allPlayerData.Count; i++) {
			Dictionary<string, object> playerInfo = (Dictionary<string, object>)allPlayerData[i];
			Dictionary<string, object> userInfo  = (Dictionary<string, object>)playerInfo ["user"];
			
			string playerName = (string)userInfo ["name"];
			string playerXp = "  "+ playerInfo ["score"];
			string playerId = (string)userInfo ["id"];
			print ("UserId : " + playerId + " User Name : " + playerName + " User XP : " + playerXp);
			GameObject newItem = Instantiate (scrollItem) as GameObject;
			RectTransform rt = newItem.GetComponent<RectTransform> ();
			float rowHeight = rt.rect.height;
			rt.parent = scrollViewContent.transform;
			rt.localScale = new Vector3 (1, 1, 1);
			// Rows stack downward from half the content height: with 4 rows of 50, row 0 sits at
			// 100, row 1 at 50 and row 3 at -50.
			rt.anchoredPosition = new Vector2 (0, (- i * rowHeight) + scrollViewContent.sizeDelta.y / 2);
			// Child 1 of the prefab is the name text and child 2 the score text.
			rt.GetChild (1).GetComponent<Text> ().text = playerName;
			rt.GetChild (2).GetComponent<Text> ().text = playerXp;
			rt.GetComponent<PlayersPanel> ().ActivateMedal(i , medalImages);
			rt.GetComponent<PlayersPanel> ().SetProfilePicture (playerId);
		}
	}

	void Update ()
	{
	}
}
