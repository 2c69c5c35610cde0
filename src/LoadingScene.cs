/*
 * Drives a Unity loading screen that starts an asynchronous load of either the game scene or the
 * start menu, chosen by a saved preference, and animates a slider and caption while that load
 * runs. Start picks the scene, the loading art and the text colour, begins the load through
 * LoadALevel and Load, and launches the localization setup. InitializeLocalization subscribes
 * OnChangeLanguage before calling SwitchLanguage, so the captions stored in the text fields are
 * filled from the active language. Update then reads the shared async operation each frame to move
 * the slider and pick which caption to show.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {

  private LanguageManager languageManager;

  /// <summary>
  /// Captions read by Update: text1 to text4 come from the shuffled keys, text5 from a fixed key,
  /// and textLoading is used on the game-scene path.
  /// </summary>
  private string text1, text2, text3 ,text4,text5,textLoading;

  [Space(3)]
  [Header("Title")]
  public Image titleArt;
  public List<Sprite> titleArtSpriteList;
  public List<Sprite> loadingImages;

  public GameObject title;

  public Image loadingImage;
  public Text loadingText;
  public Slider loadingSlider;

  private float barDisplay;
  public Texture2D progressBarEmpty;	
  public Texture2D progressBarFull;
  Vector2 pos = new Vector2(20,40);
  Vector2 size = new Vector2(616,39);

  private AsyncOperation async;
  private bool animStart;
  private int isLoadMenu;

  private Camera mainCamera;
  private GameObject gameController;

  private List<string> randomLoadingText;
  private static System.Random rng;

  /// <summary>
  /// Fisher-Yates shuffle in place: each pass swaps the last unshuffled slot n with a random slot
  /// 0..n, so a 4-item list takes three swaps. rng must be set before calling, and the returned
  /// cast is null unless the argument is a List&lt;string&gt;.
  /// </summary>
  public static List<string> Shuffle<T>( IList<T> list )
  {
    int n = list.Count;
    while( n > 1 ) {
      n--;

      int k = rng.Next( n + 1 );
      T value = list[k];
      list[k] = list[n];
      list[n] = value;
    }
    return list as List<string>;
  }

    void Start(){

      // Marking the logo page as unseen while the splash screen shows makes the else branch below
      // run showLogoPage.
      if(Application.isShowingSplashScreen){
        PlayerPrefs.SetInt("ShowLogoPageAtStart", -1);
      }

      gameController = GameObject.Find("GameController");

      StartCoroutine(loadVideo());

      randomLoadingText = new List<string>();
      List<string> loadingTextList = new List<string>{"Loading.TamingTheReindeer","Loading.ShovelingSomeSnow","Loading.PuttingOnGloves","Loading.CuttingIceBlock"};

      rng = new System.Random();
      randomLoadingText = Shuffle(loadingTextList);

      mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

      useGUILayout = false;

      Screen.sleepTimeout = SleepTimeout.NeverSleep;

      // A missing key counts as 1, so a first launch loads the start menu; a stored 0 sends this
      // run to the game scene and is reset to 1 for the next load.
      isLoadMenu = PlayerPrefs.GetInt("IsLoadMenu",1);

      if(isLoadMenu == 0){
        PlayerPrefs.SetInt("IsLoadMenu",1);
        loadingImage.sprite = loadingImages[0];
        LoadALevel("CS_Game");
        loadingText.color = Color.white;
      }else{
        title.SetActive(false);
        // showLogoPage stores 0 and OnApplicationQuit stores -1, so the logo page appears once per
        // session.
        int showLogoPageAtStart = PlayerPrefs.GetInt("ShowLogoPageAtStart", -1);
        if(showLogoPageAtStart == -1){
          StartCoroutine(showLogoPage());
        }else{
          loadingImage.sprite = loadingImages[1];
        }
        LoadALevel("CS_StartMenu");
        loadingText.color = Color.black;
      }
      StartCoroutine(InitializeLocalization());

    }

    /// <summary>
    /// Shows loadingImages[2] alone for one second, hiding the caption and title, then switches to
    /// loadingImages[1] and shows both again.
    /// </summary>
    private IEnumerator showLogoPage(){
      PlayerPrefs.SetInt("ShowLogoPageAtStart", 0);
      loadingImage.sprite = loadingImages[2];
      loadingText.gameObject.SetActive(false);
      title.SetActive(false);
      yield return new WaitForSeconds(1);
      loadingImage.sprite = loadingImages[1];
      loadingText.gameObject.SetActive(true);
      title.SetActive(true);
    }

    private void changeTitle(string language){
      if(titleArt != null){
        // Sprite indexes 0, 1 and 2 are Japanese, Korean and every other language, the same
        // mapping SwitchLanguage uses.
        if(language == "Japanese"){
          titleArt.sprite = titleArtSpriteList[0];
        }else if(language == "Korean"){
          titleArt.sprite = titleArtSpriteList[1];
        }else{
          titleArt.sprite = titleArtSpriteList[2];
        }           
      }
    }

    private IEnumerator InitializeLocalization()
    {
      // Waits one frame before reading LanguageManager.Instance.
      yield return new WaitForEndOfFrame();

      languageManager = LanguageManager.Instance;

      // The handler is attached before SwitchLanguage calls ChangeLanguage, so the caption fields
      // are set from the chosen language.
      languageManager.OnChangeLanguage += OnChangeLanguage;

      var systemLanguage = languageManager.GetSystemLanguageEnglishName();
      changeTitle(systemLanguage);
		  // A saved language overrides the system language, and the title set just above is
		  // replaced only when SwitchLanguage reaches the Japanese, Korean or default branch.
		  var language = PlayerPrefs.GetString("CurrentLanguage", systemLanguage);
      SwitchLanguage(language);
    }

    void OnApplicationQuit(){
      PlayerPrefs.SetInt("ShowLogoPageAtStart", -1);
      Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Maps an English language name to the culture code passed to ChangeLanguage and saves the
    /// name. A name matching no case is still saved as given, while English is loaded and the
    /// default title art is shown.
    /// </summary>
    private void SwitchLanguage(string language)
    {
      switch (language)
      {
        case "Arabic":
          languageManager.ChangeLanguage("ar");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "ChineseSimplified":
          languageManager.ChangeLanguage("zh-CHS");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "ChineseTraditional":
          languageManager.ChangeLanguage("zh-CHT");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Danish":
          languageManager.ChangeLanguage("da");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "French":
          languageManager.ChangeLanguage("fr");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Dutch":
          languageManager.ChangeLanguage("nl");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "German":
          languageManager.ChangeLanguage("de");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Indonesian":
          languageManager.ChangeLanguage("id");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Italian":
          languageManager.ChangeLanguage("it");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Japanese":
          if(titleArt != null){
            titleArt.sprite = titleArtSpriteList[0];
          }
          PlayerPrefs.SetString("CurrentLanguage", language);
          languageManager.ChangeLanguage("ja");
          break;
        case "Korean":
          if(titleArt != null){
            titleArt.sprite = titleArtSpriteList[1];
          }
          PlayerPrefs.SetString("CurrentLanguage", language);
          languageManager.ChangeLanguage("ko");
          break;
        case "Malaysia":
          languageManager.ChangeLanguage("ms");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Norwegian":
          languageManager.ChangeLanguage("no");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Persian":
          languageManager.ChangeLanguage("fa");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Polish":
          languageManager.ChangeLanguage("pl");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Portuguese":
          languageManager.ChangeLanguage("pt");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Russian":
          languageManager.ChangeLanguage("ru");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Spanish":
          languageManager.ChangeLanguage("es");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Swedish":
          languageManager.ChangeLanguage("sv-SE");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Thai":
          languageManager.ChangeLanguage("th");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Turkish":
          languageManager.ChangeLanguage("tr");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        case "Vietnamese":
          languageManager.ChangeLanguage("vi");
          PlayerPrefs.SetString("CurrentLanguage", language);
          break;
        default:
          if(titleArt != null){
            titleArt.sprite = titleArtSpriteList[2];
          }
          PlayerPrefs.SetString("CurrentLanguage", language);
          languageManager.ChangeLanguage("en");
          break;
      }
    }
    void OnDestroy(){
      if(gameController != null){
        // Pauses the video that loadVideo resumed at Start.
        if(gameController.GetComponent<FyberVideoAdController>() != null){
          gameController.GetComponent<FyberVideoAdController>().PauseVideo();
        }
      }
      // HasInstance is checked so that unsubscribing does not go through Instance when no manager
      // exists.
      if (LanguageManager.HasInstance){
        LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
      }
    }

    /// <summary>
    /// Depends on randomLoadingText having at least four keys; Start fills it with four, so each
    /// run gets those captions in a random order.
    /// </summary>
    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
      textLoading = thisLanguageManager.GetTextValue("Loading.Loading");
      text1 = thisLanguageManager.GetTextValue(randomLoadingText[0]);
      text2 = thisLanguageManager.GetTextValue(randomLoadingText[1]);
      text3 = thisLanguageManager.GetTextValue(randomLoadingText[2]);
      text4 = thisLanguageManager.GetTextValue(randomLoadingText[3]);
      text5 = thisLanguageManager.GetTextValue("Loading.PuttingSomeTrees");
    }

    void setSoundState(){
      // A stored 1, or no stored value, unmutes the camera's AudioSource; any other number mutes
      // it.
      int isSound = PlayerPrefs.GetInt("sound",1);

      GameObject mainCamera = GameObject.Find("Main Camera").gameObject;
      AudioSource audioSource = mainCamera.GetComponent<AudioSource>();

      if(isSound == 1){
        audioSource.mute = false;
      }else{
        audioSource.mute = true;
      }
    }

    private void setUpCameraSize(){
      // Landscape uses size 3 and Portrait uses 5; other orientations keep the current size.
      if (Screen.orientation == ScreenOrientation.LandscapeRight || Screen.orientation == ScreenOrientation.LandscapeLeft){
        mainCamera.orthographicSize = 3;
      }else if(Screen.orientation == ScreenOrientation.Portrait){
        mainCamera.orthographicSize = 5;
      }
    }

    void Update(){

      setUpCameraSize();

      // async is assigned by Load, so until the load has started only the camera size is updated.
      if (async == null || loadingSlider == null) return;

      StartCoroutine("startLoading");

      if(isLoadMenu == 1 && loadingText != null){
        // On the menu path the slider creeps up by 0.1 per second while the load is under half
        // done, then follows the real progress. At 60 fps that is about 0.0017 a frame, so the
        // slider takes about 2 seconds to pass 0.2 unless progress reaches 0.5 first.
        if(loadingSlider.value <= 0.8f && async.progress < 0.5f){
          loadingSlider.value = loadingSlider.value + Time.deltaTime * 0.1f;
        }else if(async.progress >= 0.5f){
          loadingSlider.value = async.progress;
        }

        // Each 0.2 band of the slider picks a caption: for example 0.35 shows text2 and 0.85 shows
        // text5.
        if(loadingSlider.value <= 0.2f){
          loadingText.text = text1;
        }else if(loadingSlider.value > 0.2f && loadingSlider.value <= 0.4f){
			    loadingText.text = text2;
        }else if(loadingSlider.value > 0.4f && loadingSlider.value <= 0.6f){
			    loadingText.text = text3;
        }else if(loadingSlider.value > 0.6f && loadingSlider.value <= 0.8f){
          loadingText.text = text4;
        }else if(loadingSlider.value > 0.8f){
          loadingText.text = text5;
        }
      }else{
        // On the game-scene path the slider tracks the load's progress directly under a single
        // caption.
        loadingSlider.value = async.progress;
        loadingText.text = textLoading;
      }
    }

  IEnumerator loadingBar(){
    yield return new WaitForSeconds(0.01f);
      // Uses the same slider and caption rules as Update, looping until the load reports done.
      while (!async.isDone){
        if(isLoadMenu == 1 && loadingText != null){
          if(loadingSlider.value <= 0.8f  && async.progress < 0.5f){
            loadingSlider.value = loadingSlider.value + Time.deltaTime * 0.1f;
          }else if(async.progress >= 0.5f){
            loadingSlider.value = async.progress;
          }

          if(loadingSlider.value <= 0.2f){
            loadingText.text = text1;
          }else if(loadingSlider.value > 0.2f && loadingSlider.value <= 0.4f){
				loadingText.text = text2;
          }else if(loadingSlider.value > 0.4f && loadingSlider.value <= 0.6f){
				loadingText.text = text3;
          }else if(loadingSlider.value > 0.6f && loadingSlider.value <= 0.8f){
            loadingText.text = text4;
          }else if(loadingSlider.value > 0.8f){
            loadingText.text = text5;
          }
        }else{
          loadingSlider.value = async.progress;
          loadingText.text = textLoading;
        }
      }
  }

    IEnumerator startLoading(){
      yield return new WaitForSeconds(0.0f);
      // Unloads unused assets once the load reports full progress; Update starts this coroutine
      // every frame while a load is set.
      if (async.progress == 1){
        Resources.UnloadUnusedAssets();
      }
    }

    void LoadALevel(string levelName){
      Resources.UnloadUnusedAssets();
      StartCoroutine(Load(levelName));
    }

    IEnumerator Load(string levelName){
      Resources.UnloadUnusedAssets();
      // The operation is stored in the field that Update and the coroutines read, and priority 1
      // is set on it before waiting for it to finish.
      async = Application.LoadLevelAsync(levelName); 
      async.priority = 1;
      yield return async;
    }

    IEnumerator loadVideo(){
      yield return new WaitForSeconds(0.01f);
      // Waits 0.01 seconds, then calls ResumeVideo on the FyberVideoAdController attached to the
      // GameController object.
      gameController.GetComponent<FyberVideoAdController>().ResumeVideo();
    }

}
