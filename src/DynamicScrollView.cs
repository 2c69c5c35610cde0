/*
 * Builds the rows of a grid-based scroll list from one prefab, with one overload per kind of row:
 * numbered, game entry, leaderboard or language. Each AddNewElement overload creates a row under
 * the grid and then resizes the content to the rows now present. Row buttons send clicks to a URL,
 * to the leaderboard component through SendMessage, or to the localization component, which also
 * swaps highlight sprites across the language rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class DynamicScrollView : MonoBehaviour {

	public int noOfItems;
	/// <summary>
	/// Prefab cloned for every row; it must contain the child names each overload looks up, such as
	/// Button.
	/// </summary>
	public GameObject item;

	public GridLayoutGroup gridLayout;
	public RectTransform scrollContent;


	public ScrollRect scrollRect;

	/// <summary>
	/// Both are looked up once in Awake on the object named StartMenuController, which must carry
	/// these two components.
	/// </summary>
	private GooglePlayServiceLeaderboard GPSL;
	private LocalizationManager LM;

	private List<Button> languageBtnList;
	/// <summary>
	/// Highlight sprites shared by all language rows: index 0 is the plain look and index 1 the
	/// selected one.
	/// </summary>
	private List<Sprite> localHighLightList;
	private string currentLanguage;

	void OnEnable()
	{
	}

	void Awake()
	{
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// call then throws.
		GPSL = GameObject.Find ("StartMenuController").GetComponent<GooglePlayServiceLeaderboard> ();
		LM = GameObject.Find ("StartMenuController").GetComponent<LocalizationManager> ();
		 languageBtnList = new List<Button>();
		localHighLightList = new List<Sprite>();
		currentLanguage = PlayerPrefs.GetString ("CurrentLanguage", "English");
	}

	public void ClearOldElement()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop
		// walks the indices, and every child is reached.
		for (int i = 0; i < gridLayout.transform.childCount; i++)
		{
			Destroy (gridLayout.transform.GetChild (i).gameObject);
		}
	}

	public void SetContentHeight()
	{
		// Row heights plus the gaps between rows: 3 rows of 100 with spacing 10 give 3 × 100 + 2 ×
		// 10 = 320.
		float height = ((gridLayout.cellSize.y * gridLayout.transform.childCount) + ((gridLayout.transform.childCount - 1) * gridLayout.spacing.y));

		scrollContent.sizeDelta = new Vector2(1062f, height);
	}
	void InitializeList()
	{
		ClearOldElement ();
		for (int i = 0; i < noOfItems; i++)
		{
			InitializeNewItem ((i + 1) + "");
		}
		SetContentHeight ();
	}

	void InitializeNewItem(string name)
	{
		GameObject newItem = Instantiate (item) as GameObject;
		newItem.name = name;
		newItem.transform.SetParent (gridLayout.transform);
		newItem.transform.localScale = Vector3.one;
	
        newItem.SetActive (true);
    }

	void InitializeNewItem(GameData data)
	{
		GameObject newItem = Instantiate (item) as GameObject;
		newItem.name = name;

		newItem.transform.Find ("GameName").GetComponent<Text> ().text = data.DisplayName;
		newItem.transform.Find ("GameImage").GetComponent<Image> ().sprite = data.AppIcon;

		if (data.IsActive)
		{
			newItem.transform.Find ("Button").gameObject.SetActive (false);
		}
		// The lambda captures data, so each button opens its own game's URL.
		newItem.transform.Find ("Button").GetComponent<Button> ().onClick.AddListener (() => OpenUrl (data.DownloadUrl));
		newItem.transform.SetParent (gridLayout.transform);
		newItem.transform.localScale = Vector3.one;

		newItem.SetActive (true);
	}

	void OpenUrl(string url)
	{
		Application.OpenURL (url);
	}

	void InitializeNewItem(LeaderBoardData data)
	{
		GameObject newItem = Instantiate (item) as GameObject;
		newItem.name = name;
		Transform button = newItem.transform.Find ("Button");
		button.Find ("GameImage").GetComponent<Image> ().sprite = data.SpriteImage;
		button.Find ("CharacterName").GetComponent<Text>().text = data.LeaderBoardName;
		button.GetComponent<Button>().onClick.AddListener (() => OpenGoogleLeaderBoard (data.GoogleLeaderBoardName));
		newItem.transform.SetParent (gridLayout.transform);
		newItem.transform.localScale = Vector3.one;

		newItem.SetActive (true);
	}

	void OpenGoogleLeaderBoard(string leaderboardName)
	{

		// This exact id leads to a plain sign-in request; any other id is passed on to
		// AuthenticateUserForLeaderBoard.
		if (leaderboardName.Equals ("YOUR_LEADERBOARD_ID"))
		{
			GPSL.SendMessage ("AuthenticateUser");
		}
		else
		{
			GPSL.SendMessage ("AuthenticateUserForLeaderBoard", leaderboardName);
		}
	}
	void InitializeNewStringItem(string data, string language ,List<Sprite> spList, string curLang)
	{
		GameObject newItem = Instantiate (item) as GameObject;
		newItem.name = name;
		Transform button = newItem.transform.Find ("Button");

		// The check uses Contains, not equality, so a row starts selected when its label includes
		// the current language; spList needs at least two sprites.
		if(data.Contains(curLang))
		{
			button.GetComponent<Image> ().sprite = spList [1];
		}
		button.Find ("LanguageName").GetComponent<Text> ().text = data;
		button.Find ("NativeLanguageName").GetComponent<Text> ().text = " (" + language + ")";
		button.GetComponent<Button> ().onClick.AddListener (() => ChangeLanguage(data, button.GetComponent<Button>(), spList, languageBtnList));

		newItem.transform.SetParent (gridLayout.transform);
		newItem.transform.localScale = Vector3.one;

		newItem.SetActive (true);
		if(languageBtnList == null)
		{
			languageBtnList = new List<Button> ();
		}
		languageBtnList.Add (button.GetComponent<Button> ());
	}

	void ChangeLanguage(string language , Button btn, List<Sprite> sp , List<Button> btnList)
	{
		// Every row is reset to the plain sprite before the clicked button gets the selected one;
		// in the other order the clicked row would be reset as well.
		LM.SendMessage ("SwitchLanguage", language);
		refreshScrollContent (sp[0]);
		btn.GetComponent<Image> ().sprite = sp [1];
	}


	void refreshScrollContent(Sprite sp)
	{
	
		// Each child of scrollContent needs a child named Button, or Find returns null and the
		// sprite assignment throws.
		for (int i = 0; i < scrollContent.childCount; i++)
		{
			RectTransform rt = scrollContent.GetChild (i) as RectTransform;
			Transform button = rt.Find ("Button");
			button.GetComponent<Image> ().sprite = sp;
		}
	}

	/// <summary>
	/// Time 0.2 gives a rate of 5, so at 60 frames per second i grows by about 0.083 per frame,
	/// which is about 12 frames. Mathf.Lerp clamps i, so the last frame lands on target even when i
	/// passes 1.
	/// </summary>
	IEnumerator MoveTowardsTarget(float time, float from, float target)
	{
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1.0f)
		{
			i += rate * Time.deltaTime;
			scrollRect.verticalNormalizedPosition = Mathf.Lerp (from, target, i);
			yield return 0;
		}

	}

	public void AddNewElement()
	{
		InitializeNewItem ((gridLayout.transform.childCount + 1) + "");
		SetContentHeight ();
		// A vertical normalized position of 0 is the bottom, so the list glides to the newly added
		// last row.
		StartCoroutine (MoveTowardsTarget (0.2f, scrollRect.verticalNormalizedPosition, 0));
	}

	public void AddNewElement(GameData data)
	{
		InitializeNewItem (data);
		SetContentHeight ();
	}

	public void AddNewElement(LeaderBoardData data)
	{
		InitializeNewItem (data);
		SetContentHeight ();
	}

	public void AddNewElement(string data ,string nativeLanguage ,  List<Sprite> highLightList, string currentLang)
	{
		// Awake may have made the list already, empty.
		if (localHighLightList == null || localHighLightList.Count == 0)
		{
			localHighLightList = new List<Sprite> ();
			foreach (Sprite sprite in highLightList)
			{
				localHighLightList.Add (sprite);
			}
		}
		InitializeNewStringItem (data , nativeLanguage ,  localHighLightList, currentLang);
		SetContentHeight ();
	}
}
