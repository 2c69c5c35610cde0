/*
 * Runs the game's in-app billing through OpenIAB against the Google store: it registers every
 * character and coin-pack SKU, starts the billing service once, and turns store callbacks into
 * unlocked characters or added coins. A purchase starts in buyCharacterInApp, which turns a
 * display name into a SKU. The store answers through OnPurchaseSucceded, which turns the SKU back
 * into a display name for updateCharacterList, or credits coins and consumes the pack. A restore
 * runs from QueryInventory to OnQueryInventorySucceeded and then to the updateBackEndCharName
 * coroutine, which replays each owned name with a progress counter on RestoreCanvas. The flags
 * manualRestorePurchase and _confirmOwnedPurchase decide what an inventory result is used for, and
 * characterToBuy carries the requested name across the asynchronous purchase. Display names in the
 * three big switches are compared as plain strings, so they have to agree letter for letter.
 */
using System.Collections;
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Expects to share its GameObject with StartUpMenuController, CharacterController and
/// LocalizationManager in the CS_StartMenu scene, and with RoadCrossing.RAGameController in
/// CS_Game. Each of them is fetched with GetComponent on this same object, never searched for
/// elsewhere. The only outside lookup is the FyberUserSegmentation found on the object named
/// GameController in Start.
/// </summary>
public class InAppPuchase : MonoBehaviour
{
    #region sku_list
    /// <summary>
    /// App-side SKU identifiers for character unlocks. For buying, granting and restoring to all
    /// work, a character's SKU has to appear in InitializeOpenIAB, both queryInventory lists,
    /// OnPurchaseSucceded and mapCharNameFromSKU, and its display name needs a matching case in
    /// buyCharacterInApp. Most constants here are registered with the store under the very same
    /// string.
    /// </summary>
    public const string SKU_ARCTIC_HARE             = "sku_arctic_hare";
    public const string SKU_BABY_SEAL               = "sku_baby_seal";
    public const string SKU_BABY                    = "sku_baby";
    public const string SKU_DUDE                    = "sku_dude";
    public const string SKU_SUPERHERO               = "sku_superhero";
    public const string SKU_PRETTY_BETTY            = "sku_pretty_betty";
    public const string SKU_BOY                     = "sku_boy";
    public const string SKU_MALE_HERO               = "sku_male_hero";
    public const string SKU_CARIBOU                 = "sku_caribou";
    public const string SKU_CAT                     = "sku_cat";
    public const string SKU_FEMALE_HERO             = "sku_female_hero";
    public const string SKU_CRAB                    = "sku_crab";
    public const string SKU_DALL_SHEEP              = "sku_dall_sheep";
    public const string SKU_DOG                     = "sku_dog";
    public const string SKU_DUCK                    = "sku_duck";
    public const string SKU_DUCKLING                = "sku_duckling";
    public const string SKU_ESKIMO                  = "sku_eskimo";
    public const string SKU_ADAM                    = "sku_adam";
    public const string SKU_GIRL                    = "sku_girl";
    public const string SKU_GOAT                    = "sku_goat";
    public const string SKU_KITTY_CAT               = "sku_kitty_cat";
    public const string SKU_HORSE                   = "sku_horse";
    public const string SKU_GREEN_GEORGE            = "sku_green_george";
    public const string SKU_SUPERGIRL               = "sku_supergirl";
    public const string SKU_PEACOCK                 = "sku_peacock";
    public const string SKU_TURTLE_TROOPER          = "sku_turtle_trooper";
    public const string SKU_PIG                     = "sku_pig";
    public const string SKU_REINDEER                = "sku_reindeer";
    public const string SKU_ROBOT                   = "sku_robot";
    public const string SKU_SANTA_CLAUS             = "sku_santa_claus";
    public const string SKU_SCARE_CROW              = "sku_scare_crow";
    public const string SKU_TURKEY                  = "sku_turkey";
    public const string SKU_SHEEP                   = "sku_sheep";
    public const string SKU_SNOPPY_DOG              = "sku_snoppy_dog";
    public const string SKU_SNOW_OWL                = "sku_snow_owl";
    public const string SKU_SNOW_MOUSE              = "sku_snow_mouse";
    public const string SKU_GRANDMA                 = "sku_grandma";
    public const string SKU_GRANDPA                 = "sku_grandpa";
    public const string SKU_WEB_SUPERHERO           = "sku_web_superhero";
    public const string SKU_FLYING_SUPERHERO        = "sku_flying_superhero";
    public const string SKU_JUMPING_JEREMY          = "sku_jumping_jeremy";
    public const string SKU_VAMPIRE                 = "sku_vampire";
    public const string SKU_WALRUS                  = "sku_walrus";
    public const string SKU_EVA                     = "sku_eva";
    public const string SKU_WOLFMAN                 = "sku_wolfman";
    public const string SKU_ZOMBIE                  = "sku_zombie";
    /// <summary>
    /// Buying this SKU does more than unlock a character: OnPurchaseSucceded first adds 400 coins
    /// straight to PlayerPrefs and then unlocks "Cash Cow". The purchase is not consumed, unlike
    /// the coin packs.
    /// </summary>
    public const string SKU_COW                     = "sku_cow";

    /// <summary>
    /// A second group of character SKUs, handled the same way as the group above. Several display
    /// names differ from the constant names: SKU_FLEE becomes "Flea", SKU_BIGFOOT becomes "Yeti"
    /// and SKU_JESUS_QUINTANA becomes "Bowler". The store identifier of SKU_WIZARD is also longer
    /// than the constant's name suggests.
    /// </summary>
    public const string SKU_MASAI_WARRIOR           = "sku_masai_warrior";
    public const string SKU_FLEE                    = "sku_flee";
    public const string SKU_BIG_MAMA                = "sku_big_mama";
    public const string SKU_FATTY                   = "sku_fatty";
    public const string SKU_DRUNK                   = "sku_drunk";
    public const string SKU_HUNCHBACK               = "sku_hunchback";
    public const string SKU_BIKER                   = "sku_biker";
    public const string SKU_WIZARD                  = "sku_wizard_in_a_wheelchair";
    public const string SKU_SOLDIER                 = "sku_soldier";
    public const string SKU_GLADIATOR               = "sku_gladiator";
    public const string SKU_ORC                     = "sku_orc";
    public const string SKU_CYCLOPS                 = "sku_cyclops";
    public const string SKU_ANGEL                   = "sku_angel";
    public const string SKU_MANTIS_SHRIMP           = "sku_mantis_shrimp";
    public const string SKU_DODO                    = "sku_dodo";
    public const string SKU_SPIDER                  = "sku_spider";
    public const string SKU_SEAHORSE                = "sku_seahorse";
    public const string SKU_COYOTE                  = "sku_coyote";
    public const string SKU_MEXICAN                 = "sku_mexican";
    public const string SKU_MOUSE                   = "sku_mouse";
    public const string SKU_NINJA                   = "sku_ninja";
    public const string SKU_JUDOKA                  = "sku_judoka";
    public const string SKU_AMERICAN_FOOTBALL_PLAYER= "sku_american_football_player";
    public const string SKU_SUMO                    = "sku_sumo";
    public const string SKU_FIRE_DRAGON             = "sku_fire_dragon";
    public const string SKU_T_REX                   = "sku_t_rex";
    public const string SKU_JESUS_QUINTANA          = "sku_jesus_quintana";
    public const string SKU_ASTRONAUT               = "sku_astronaut";
    public const string SKU_KNIGHT                  = "sku_knight";
    public const string SKU_SULTAN                  = "sku_sultan";
    public const string SKU_MEDICINE_MAN            = "sku_medicin_man";
    public const string SKU_GHOST                   = "sku_ghost";
    public const string SKU_MOLE                    = "sku_mole";
    public const string SKU_CROSS_COUNTRY_SKIER     = "sku_cross_country_skier";
    public const string SKU_BIGFOOT                 = "sku_yeti_bigfoot";
    public const string SKU_ALIEN                   = "sku_alien";
    public const string SKU_INDIAN                  = "sku_indian";
    public const string SKU_COWBOY                  = "sku_cowboy";

    /// <summary>
    /// The last group of character SKUs. In both name lookups SKU_PELE is shown as "Hero" and
    /// SKU_PIGMEE as "Pygmy", and buyCharacterInApp uses those same labels.
    /// </summary>
    public const string SKU_MARILYN                 = "sku_marilyn_monroe";
    public const string SKU_PIGMEE                  = "sku_pigmee";
    public const string SKU_PELE                    = "sku_pele";
    public const string SKU_MACHIAVELLI             = "sku_machiavelli";
    public const string SKU_AFRICAN_TRIBE_WARRIOR   = "sku_african_tribe_warrior";
    public const string SKU_ABORIGINAL              = "sku_aboriginal";
    public const string SKU_VIKING                  = "sku_viking";
    public const string SKU_FARAO                   = "sku_farao";
    public const string SKU_GANGSTER                = "sku_gangster";
    public const string SKU_MUMMY                   = "sku_mummy";

    /// <summary>
    /// Coin packs are the only SKUs this class consumes after purchase, so they can be bought again
    /// and again. increaseCoinCounter credits them with 500, 1000 and 2500 coins.
    /// mapCharNameFromSKU has no case for them, so a restore lists them as "Default".
    /// </summary>
    public const string SKU_SMALL_BOX               = "sku_small_box";
    /// <summary>
    /// InitializeOpenIAB ties this app-side value to its store product id through a literal string,
    /// not through this constant. The constant and the id the store uses are therefore linked only
    /// by that mapSku call.
    /// </summary>
    public const string SKU_MEDIUM_BOX              = " sku_medium_box";
    public const string SKU_HUGE_BOX                = " sku_huge_box";

    

    #endregion



    /// <summary>
    /// Set true by OnBillingSupported and false by OnBillingNotSupported. It is hidden in the
    /// Inspector because only those callbacks set it, at run time.
    /// </summary>
    [HideInInspector]
    public bool isOpenIabReadyToUse;
		/// <summary>
		/// The last name passed to buyCharacterInApp. The switch there reads this copy, while
		/// characterToBuy holds the same value for the already-owned path.
		/// </summary>
		internal string _characterName;
		/// <summary>
		/// Display names from the most recent manual restore, rebuilt from scratch in
		/// OnQueryInventorySucceeded. An owned coin pack, or any SKU missing from
		/// mapCharNameFromSKU, appears here as "Default".
		/// </summary>
		internal List<string> boughtCharacterList;
		/// <summary>
		/// The character requested by the latest buyCharacterInApp call. It is read only when a
		/// purchase fails as already owned, to pick the matching entry out of the inventory result.
		/// </summary>
		string characterToBuy;
    /// <summary>
    /// Set by QueryInventory and cleared by the next successful inventory result. Only while it is
    /// set does an inventory result drive the restore panel and the replay of owned characters.
    /// </summary>
    bool manualRestorePurchase;
    /// <summary>
    /// The panel must have children named "Text" (holding a UI Text) and "Button". Both are looked
    /// up by name during a restore, both when it starts and when it ends.
    /// </summary>
    [Header("Restore Canvas")]
    public GameObject RestoreCanvas;



		/// <summary>
		/// Cached in Awake only when the loaded scene is CS_StartMenu. In any other scene these
		/// references stay null, so the start-menu branches that use them must only run in that
		/// scene.
		/// </summary>
		StartUpMenuController _startUpMenuControllerScript;
		CharacterController CC;
		/// <summary>
		/// A guard set by updateCharacterList in the start menu and cleared by resetIsPurchase five
		/// seconds later. While it is set, further unlocks that arrive in that scene are dropped.
		/// </summary>
		bool isPurchaseGoing;
    /// <summary>
    /// Fetched in Start from the object named GameController and used only by increaseCoinCounter
    /// to report revenue.
    /// </summary>
    FyberUserSegmentation FUS;
    LocalizationManager LM;
    /// <summary>
    /// Cleared when a purchase fails and when a consumption finishes, whether the consumption
    /// succeeded or failed.
    /// </summary>
    private bool _processingPayment;
    /// <summary>
    /// Set when a purchase fails because the item is already owned. The next inventory result,
    /// success or failure, clears it; a success also uses it to grant characterToBuy if that name
    /// is found among the owned purchases.
    /// </summary>
    private bool _confirmOwnedPurchase;


		/// <summary>
		/// Hooks every OpenIAB event before Start calls InitializeOpenIAB, so the billing-supported
		/// or not-supported callback that follows init has a listener. OnDestroy removes exactly
		/// the same handlers.
		/// </summary>
		void OnEnable()
		{
				//Subscribe to Billing initialize result
				OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
				OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;

				//Subscribe to Query inventory result
				OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
				OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;

				//Subscribe to Purchase result
				OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
				OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;

				//Subscribe to Consume purchase result
				OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
				OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;

				//Subscribe to Transaction restored event
				OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;

				//Subscribe to Restore transaction request result
				OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
				OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
		}
		/// <summary>
		/// Runs after Awake and OnEnable. A successful init sets isInitialized, so this component
		/// only initialises billing once.
		/// </summary>
		void Start()
		{
				if (!isInitialized)
				{
						InitializeOpenIAB();
				}
				
        // Start is the only place FUS is assigned. increaseCoinCounter therefore relies on an
        // object named GameController with a FyberUserSegmentation being present when this
        // component starts.
        FUS = GameObject.Find("GameController").GetComponent<FyberUserSegmentation>();
    }

		/// <summary>
		/// The component lookups depend on the scene: in CS_StartMenu the menu, character and
		/// localisation scripts are cached from this GameObject, and in other scenes nothing is
		/// cached.
		/// </summary>
		void Awake()
		{
				if (Application.loadedLevelName.Equals("CS_StartMenu")) {
						_startUpMenuControllerScript = GetComponent<StartUpMenuController>();
						CC = GetComponent<CharacterController>();
            LM = GetComponent<LocalizationManager>();
        }


		}
		/// <summary>
		/// Waits until the end of the current frame and then calls InitializeOpenIAB. Unlike Start,
		/// it does not check isInitialized first.
		/// </summary>
		IEnumerator InitializeOpenIABCoroutine()
		{
				yield return new WaitForEndOfFrame();
				InitializeOpenIAB();
		}

		/// <summary>
		/// True only after OpenIAB.init returns without throwing; if init throws, it stays false.
		/// </summary>
		bool isInitialized;
		/// <summary>
		/// Registers each SKU with the Google store, builds the options and calls OpenIAB.init. The
		/// mapSku calls come first so that every SKU is already registered with the library when
		/// init runs and later callbacks report these SKUs.
		/// </summary>
		void InitializeOpenIAB()
		{
            // Each mapSku call pairs an app SKU with a Google Play product id. For most entries
            // both arguments are the same constant, so the app's SKUs and the store's ids are
            // identical strings.
            OpenIAB.mapSku(SKU_SMALL_BOX, OpenIAB_Android.STORE_GOOGLE, SKU_SMALL_BOX);
            // For the medium and huge packs the store id is given as a literal, not as the
            // constant, so the app-side SKU and the store id are two separate strings joined only
            // here.
            OpenIAB.mapSku(SKU_MEDIUM_BOX, OpenIAB_Android.STORE_GOOGLE, "sku_medium_box");
            OpenIAB.mapSku(SKU_HUGE_BOX, OpenIAB_Android.STORE_GOOGLE, "sku_huge_box");

            OpenIAB.mapSku(SKU_ARCTIC_HARE, OpenIAB_Android.STORE_GOOGLE, SKU_ARCTIC_HARE);
            OpenIAB.mapSku(SKU_BABY_SEAL, OpenIAB_Android.STORE_GOOGLE, SKU_BABY_SEAL);
            OpenIAB.mapSku(SKU_BABY, OpenIAB_Android.STORE_GOOGLE, SKU_BABY);
            OpenIAB.mapSku(SKU_DUDE, OpenIAB_Android.STORE_GOOGLE, SKU_DUDE);
            OpenIAB.mapSku(SKU_SUPERHERO, OpenIAB_Android.STORE_GOOGLE, SKU_SUPERHERO);
            OpenIAB.mapSku(SKU_PRETTY_BETTY, OpenIAB_Android.STORE_GOOGLE, SKU_PRETTY_BETTY);
            OpenIAB.mapSku(SKU_BOY, OpenIAB_Android.STORE_GOOGLE, SKU_BOY);
            OpenIAB.mapSku(SKU_MALE_HERO, OpenIAB_Android.STORE_GOOGLE, SKU_MALE_HERO);
            OpenIAB.mapSku(SKU_CARIBOU, OpenIAB_Android.STORE_GOOGLE, SKU_CARIBOU);
            OpenIAB.mapSku(SKU_CAT, OpenIAB_Android.STORE_GOOGLE, SKU_CAT);
            OpenIAB.mapSku(SKU_FEMALE_HERO, OpenIAB_Android.STORE_GOOGLE, SKU_FEMALE_HERO);
            OpenIAB.mapSku(SKU_CRAB, OpenIAB_Android.STORE_GOOGLE, SKU_CRAB);
            OpenIAB.mapSku(SKU_DALL_SHEEP, OpenIAB_Android.STORE_GOOGLE, SKU_DALL_SHEEP);
            OpenIAB.mapSku(SKU_DOG, OpenIAB_Android.STORE_GOOGLE, SKU_DOG);
            OpenIAB.mapSku(SKU_DUCK, OpenIAB_Android.STORE_GOOGLE, SKU_DUCK);
            OpenIAB.mapSku(SKU_DUCKLING, OpenIAB_Android.STORE_GOOGLE, SKU_DUCKLING);
            OpenIAB.mapSku(SKU_ESKIMO, OpenIAB_Android.STORE_GOOGLE, SKU_ESKIMO);
            OpenIAB.mapSku(SKU_ADAM, OpenIAB_Android.STORE_GOOGLE, SKU_ADAM);
            OpenIAB.mapSku(SKU_GIRL, OpenIAB_Android.STORE_GOOGLE, SKU_GIRL);
            OpenIAB.mapSku(SKU_GOAT, OpenIAB_Android.STORE_GOOGLE, SKU_GOAT);
            OpenIAB.mapSku(SKU_KITTY_CAT, OpenIAB_Android.STORE_GOOGLE, SKU_KITTY_CAT);
            OpenIAB.mapSku(SKU_HORSE, OpenIAB_Android.STORE_GOOGLE, SKU_HORSE);
            OpenIAB.mapSku(SKU_GREEN_GEORGE, OpenIAB_Android.STORE_GOOGLE, SKU_GREEN_GEORGE);
            OpenIAB.mapSku(SKU_SUPERGIRL, OpenIAB_Android.STORE_GOOGLE, SKU_SUPERGIRL);
            OpenIAB.mapSku(SKU_PEACOCK, OpenIAB_Android.STORE_GOOGLE, SKU_PEACOCK);
            OpenIAB.mapSku(SKU_TURTLE_TROOPER, OpenIAB_Android.STORE_GOOGLE, SKU_TURTLE_TROOPER);
            OpenIAB.mapSku(SKU_PIG, OpenIAB_Android.STORE_GOOGLE, SKU_PIG);
            OpenIAB.mapSku(SKU_REINDEER, OpenIAB_Android.STORE_GOOGLE, SKU_REINDEER);
            OpenIAB.mapSku(SKU_ROBOT, OpenIAB_Android.STORE_GOOGLE, SKU_ROBOT);
            OpenIAB.mapSku(SKU_SANTA_CLAUS, OpenIAB_Android.STORE_GOOGLE, SKU_SANTA_CLAUS);
            OpenIAB.mapSku(SKU_SCARE_CROW, OpenIAB_Android.STORE_GOOGLE, SKU_SCARE_CROW);

            OpenIAB.mapSku(SKU_TURKEY,OpenIAB_Android.STORE_GOOGLE,SKU_TURKEY);


            OpenIAB.mapSku(SKU_SHEEP, OpenIAB_Android.STORE_GOOGLE, SKU_SHEEP);
            OpenIAB.mapSku(SKU_SNOPPY_DOG, OpenIAB_Android.STORE_GOOGLE, SKU_SNOPPY_DOG);
            OpenIAB.mapSku(SKU_SNOW_OWL, OpenIAB_Android.STORE_GOOGLE, SKU_SNOW_OWL);
            OpenIAB.mapSku(SKU_SNOW_MOUSE, OpenIAB_Android.STORE_GOOGLE, SKU_SNOW_MOUSE);

            OpenIAB.mapSku(SKU_GRANDMA, OpenIAB_Android.STORE_GOOGLE, SKU_GRANDMA);
            OpenIAB.mapSku(SKU_GRANDPA, OpenIAB_Android.STORE_GOOGLE, SKU_GRANDPA);
            OpenIAB.mapSku(SKU_WEB_SUPERHERO, OpenIAB_Android.STORE_GOOGLE, SKU_WEB_SUPERHERO);
            OpenIAB.mapSku(SKU_FLYING_SUPERHERO, OpenIAB_Android.STORE_GOOGLE, SKU_FLYING_SUPERHERO);
            OpenIAB.mapSku(SKU_JUMPING_JEREMY, OpenIAB_Android.STORE_GOOGLE, SKU_JUMPING_JEREMY);
            OpenIAB.mapSku(SKU_VAMPIRE, OpenIAB_Android.STORE_GOOGLE, SKU_VAMPIRE);
            OpenIAB.mapSku(SKU_WALRUS, OpenIAB_Android.STORE_GOOGLE, SKU_WALRUS);
            OpenIAB.mapSku(SKU_EVA, OpenIAB_Android.STORE_GOOGLE, SKU_EVA);
            OpenIAB.mapSku(SKU_WOLFMAN, OpenIAB_Android.STORE_GOOGLE, SKU_WOLFMAN);

            OpenIAB.mapSku(SKU_ZOMBIE, OpenIAB_Android.STORE_GOOGLE, SKU_ZOMBIE);

            OpenIAB.mapSku(SKU_COW, OpenIAB_Android.STORE_GOOGLE, SKU_COW);


            OpenIAB.mapSku(SKU_MASAI_WARRIOR, OpenIAB_Android.STORE_GOOGLE, SKU_MASAI_WARRIOR);
            OpenIAB.mapSku(SKU_FLEE, OpenIAB_Android.STORE_GOOGLE, SKU_FLEE);
            OpenIAB.mapSku(SKU_BIG_MAMA, OpenIAB_Android.STORE_GOOGLE, SKU_BIG_MAMA);
            OpenIAB.mapSku(SKU_FATTY, OpenIAB_Android.STORE_GOOGLE, SKU_FATTY);
            OpenIAB.mapSku(SKU_DRUNK, OpenIAB_Android.STORE_GOOGLE, SKU_DRUNK);
            OpenIAB.mapSku(SKU_HUNCHBACK, OpenIAB_Android.STORE_GOOGLE, SKU_HUNCHBACK);
            OpenIAB.mapSku(SKU_BIKER, OpenIAB_Android.STORE_GOOGLE, SKU_BIKER);
            OpenIAB.mapSku(SKU_WIZARD, OpenIAB_Android.STORE_GOOGLE, SKU_WIZARD);
            OpenIAB.mapSku(SKU_SOLDIER, OpenIAB_Android.STORE_GOOGLE, SKU_SOLDIER);
            OpenIAB.mapSku(SKU_GLADIATOR, OpenIAB_Android.STORE_GOOGLE, SKU_GLADIATOR);
            OpenIAB.mapSku(SKU_ORC, OpenIAB_Android.STORE_GOOGLE, SKU_ORC);
            OpenIAB.mapSku(SKU_CYCLOPS, OpenIAB_Android.STORE_GOOGLE, SKU_CYCLOPS);
            OpenIAB.mapSku(SKU_ANGEL, OpenIAB_Android.STORE_GOOGLE, SKU_ANGEL);
            OpenIAB.mapSku(SKU_MANTIS_SHRIMP, OpenIAB_Android.STORE_GOOGLE, SKU_MANTIS_SHRIMP);
            OpenIAB.mapSku(SKU_DODO, OpenIAB_Android.STORE_GOOGLE, SKU_DODO);
            OpenIAB.mapSku(SKU_SPIDER, OpenIAB_Android.STORE_GOOGLE, SKU_SPIDER);
            OpenIAB.mapSku(SKU_SEAHORSE, OpenIAB_Android.STORE_GOOGLE, SKU_SEAHORSE);
            OpenIAB.mapSku(SKU_COYOTE, OpenIAB_Android.STORE_GOOGLE, SKU_COYOTE);
            OpenIAB.mapSku(SKU_MEXICAN, OpenIAB_Android.STORE_GOOGLE, SKU_MEXICAN);
            OpenIAB.mapSku(SKU_MOUSE, OpenIAB_Android.STORE_GOOGLE, SKU_MOUSE);
            OpenIAB.mapSku(SKU_NINJA, OpenIAB_Android.STORE_GOOGLE, SKU_NINJA);
            OpenIAB.mapSku(SKU_JUDOKA, OpenIAB_Android.STORE_GOOGLE, SKU_JUDOKA);
            OpenIAB.mapSku(SKU_AMERICAN_FOOTBALL_PLAYER, OpenIAB_Android.STORE_GOOGLE, SKU_AMERICAN_FOOTBALL_PLAYER);
            OpenIAB.mapSku(SKU_SUMO, OpenIAB_Android.STORE_GOOGLE, SKU_SUMO);
            OpenIAB.mapSku(SKU_FIRE_DRAGON, OpenIAB_Android.STORE_GOOGLE, SKU_FIRE_DRAGON);
            OpenIAB.mapSku(SKU_T_REX, OpenIAB_Android.STORE_GOOGLE, SKU_T_REX);
            OpenIAB.mapSku(SKU_JESUS_QUINTANA, OpenIAB_Android.STORE_GOOGLE, SKU_JESUS_QUINTANA);
            OpenIAB.mapSku(SKU_ASTRONAUT, OpenIAB_Android.STORE_GOOGLE, SKU_ASTRONAUT);
            OpenIAB.mapSku(SKU_KNIGHT, OpenIAB_Android.STORE_GOOGLE, SKU_KNIGHT);
            OpenIAB.mapSku(SKU_SULTAN, OpenIAB_Android.STORE_GOOGLE, SKU_SULTAN);
            OpenIAB.mapSku(SKU_MEDICINE_MAN, OpenIAB_Android.STORE_GOOGLE, SKU_MEDICINE_MAN);
            OpenIAB.mapSku(SKU_GHOST, OpenIAB_Android.STORE_GOOGLE, SKU_GHOST);
            OpenIAB.mapSku(SKU_MOLE, OpenIAB_Android.STORE_GOOGLE, SKU_MOLE);
            OpenIAB.mapSku(SKU_CROSS_COUNTRY_SKIER, OpenIAB_Android.STORE_GOOGLE, SKU_CROSS_COUNTRY_SKIER);
            OpenIAB.mapSku(SKU_BIGFOOT, OpenIAB_Android.STORE_GOOGLE, SKU_BIGFOOT);
            OpenIAB.mapSku(SKU_ALIEN, OpenIAB_Android.STORE_GOOGLE, SKU_ALIEN);
            OpenIAB.mapSku(SKU_INDIAN, OpenIAB_Android.STORE_GOOGLE, SKU_INDIAN);
            OpenIAB.mapSku(SKU_COWBOY, OpenIAB_Android.STORE_GOOGLE, SKU_COWBOY);


            OpenIAB.mapSku(SKU_MARILYN, OpenIAB_Android.STORE_GOOGLE, SKU_MARILYN);
            OpenIAB.mapSku(SKU_PIGMEE, OpenIAB_Android.STORE_GOOGLE, SKU_PIGMEE);
            OpenIAB.mapSku(SKU_PELE, OpenIAB_Android.STORE_GOOGLE, SKU_PELE);
            OpenIAB.mapSku(SKU_MACHIAVELLI, OpenIAB_Android.STORE_GOOGLE, SKU_MACHIAVELLI);
            OpenIAB.mapSku(SKU_AFRICAN_TRIBE_WARRIOR, OpenIAB_Android.STORE_GOOGLE, SKU_AFRICAN_TRIBE_WARRIOR);
            OpenIAB.mapSku(SKU_ABORIGINAL, OpenIAB_Android.STORE_GOOGLE, SKU_ABORIGINAL);
            OpenIAB.mapSku(SKU_VIKING, OpenIAB_Android.STORE_GOOGLE, SKU_VIKING);
            OpenIAB.mapSku(SKU_FARAO, OpenIAB_Android.STORE_GOOGLE, SKU_FARAO);
            OpenIAB.mapSku(SKU_GANGSTER, OpenIAB_Android.STORE_GOOGLE, SKU_GANGSTER);
            OpenIAB.mapSku(SKU_MUMMY, OpenIAB_Android.STORE_GOOGLE, SKU_MUMMY);



			string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

			// The options tie the library to the Google store alone. It is both the only preferred
			// store and the only available store, and its key is supplied through storeKeys under
			// the same store name.
			Options options = new Options();
			// The inventory is not part of init. It is queried explicitly once OnBillingSupported
			// fires.
			options.checkInventory = false;
			options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
			options.availableStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
			options.storeKeys = new Dictionary<string, string> { {OpenIAB_Android.STORE_GOOGLE, base64EncodedPublicKey}};

			// Looks first at the store that installed the app, then at the best match among
			// availableStoreNames, which here holds only the Google store.
			options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;


            // If init throws, the exception is only printed and isInitialized stays false. Start
            // does not run again, so nothing in this class retries initialisation.
            try
            {
                // The outcome of init arrives later, through the billingSupportedEvent or
                // billingNotSupportedEvent handlers subscribed in OnEnable.
                OpenIAB.init(options);
                isInitialized = true;
            }
            catch (Exception e)
            {
                print("error log " + e);
            }
		}

		/// <summary>
		/// Mirrors the subscriptions made in OnEnable. OpenIABEventManager's events are static and
		/// would otherwise keep calling into this destroyed component. The billing service is
		/// unbound last.
		/// </summary>
		void OnDestroy()
		{
				//Unsubscribe to Billing initialize result
				OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
				OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;

				//Unsubscribe to Query inventory result
				OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
				OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;

				//Unsubscribe to Purchase result
				OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
				OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;

				//Unsubscribe to Consume purchase result
				OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
				OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;

				//Unsubscribe to Transaction restored event
				OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;

				//Unsubscribe to Restore transaction request result
				OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
				OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;

				OpenIAB.unbindService();
		}

		/// <summary>
		/// Starts a manual restore. The flag makes the next successful inventory result drive the
		/// restore panel, and the query asks for the same SKU list as OnBillingSupported, coin
		/// packs included.
		/// </summary>
		void QueryInventory()
		{
            // Must be set before the query, because the answer comes back later through
            // OnQueryInventorySucceeded, which checks this flag.
            manualRestorePurchase = true;

            OpenIAB.queryInventory(new string[] {
                                                               SKU_ARCTIC_HARE,
                                                               SKU_BABY_SEAL ,
                                                               SKU_BABY,
                                                               SKU_DUDE,
                                                               SKU_SUPERHERO,
                                                               SKU_PRETTY_BETTY,
                                                               SKU_BOY ,
                                                               SKU_MALE_HERO,
                                                               SKU_CARIBOU,
                                                               SKU_CAT  ,
                                                               SKU_FEMALE_HERO,
                                                               SKU_CRAB ,
                                                               SKU_DALL_SHEEP,
                                                               SKU_DOG ,
                                                               SKU_DUCK,
                                                               SKU_DUCKLING ,
                                                               SKU_ESKIMO ,
                                                               SKU_ADAM  ,
                                                               SKU_GIRL  ,
                                                               SKU_GOAT  ,
                                                               SKU_KITTY_CAT ,
                                                               SKU_HORSE ,
                                                               SKU_GREEN_GEORGE  ,
                                                               SKU_SUPERGIRL  ,
                                                               SKU_PEACOCK  ,
                                                               SKU_TURTLE_TROOPER ,
                                                               SKU_PIG ,
                                                               SKU_REINDEER  ,
                                                               SKU_ROBOT  ,
                                                               SKU_SANTA_CLAUS ,
                                                               SKU_SCARE_CROW ,
                                                               SKU_TURKEY,
                                                               SKU_SHEEP ,
                                                               SKU_SNOPPY_DOG  ,
                                                               SKU_SNOW_OWL  ,
                                                               SKU_SNOW_MOUSE  ,
                                                               SKU_GRANDMA  ,
                                                               SKU_GRANDPA  ,
                                                               SKU_WEB_SUPERHERO ,
                                                               SKU_FLYING_SUPERHERO ,
                                                               SKU_JUMPING_JEREMY ,
                                                               SKU_VAMPIRE  ,
                                                               SKU_WALRUS ,
                                                               SKU_EVA,
                                                               SKU_WOLFMAN,
                                                               SKU_ZOMBIE,
                                                               SKU_COW,
                                                               SKU_SMALL_BOX,
                                                               SKU_MEDIUM_BOX,
                                                               SKU_HUGE_BOX,
                                                               SKU_MASAI_WARRIOR,
                                                               SKU_FLEE,
                                                               SKU_BIG_MAMA,
                                                               SKU_FATTY,
                                                               SKU_DRUNK,
                                                               SKU_HUNCHBACK,
                                                               SKU_WIZARD,
                                                               SKU_BIKER,
                                                               SKU_SOLDIER,
                                                               SKU_GLADIATOR,
                                                               SKU_ORC,
                                                               SKU_CYCLOPS,
                                                               SKU_ANGEL,
                                                               SKU_MANTIS_SHRIMP,
                                                               SKU_DODO,
                                                               SKU_SPIDER,
                                                               SKU_SEAHORSE,
                                                               SKU_COYOTE,
                                                               SKU_MEXICAN,
                                                               SKU_MOUSE,
                                                               SKU_NINJA,
                                                               SKU_JUDOKA,
                                                               SKU_AMERICAN_FOOTBALL_PLAYER,
                                                               SKU_SUMO,
                                                               SKU_FIRE_DRAGON,
                                                               SKU_T_REX,
                                                               SKU_JESUS_QUINTANA,
                                                               SKU_ASTRONAUT,
                                                               SKU_KNIGHT,
                                                               SKU_SULTAN,
                                                               SKU_MEDICINE_MAN,
                                                               SKU_GHOST,
                                                               SKU_CROSS_COUNTRY_SKIER,
                                                               SKU_MOLE,
                                                               SKU_BIGFOOT,
                                                               SKU_ALIEN,
                                                               SKU_INDIAN,

                                                               SKU_MARILYN,
                                                               SKU_COWBOY,
                                                               SKU_PIGMEE,
                                                               SKU_PELE,
                                                               SKU_AFRICAN_TRIBE_WARRIOR,
                                                               SKU_ABORIGINAL,
                                                               SKU_MACHIAVELLI,
                                                               SKU_VIKING,
                                                               SKU_FARAO,
                                                               SKU_GANGSTER,
                                                               SKU_MUMMY
                                                          

                                                            });
		}

		bool VerifyDeveloperPayload(string developerPayload)
		{
				return true;
		}

		/// <summary>
		/// Fires when the library reports that billing is available. It marks the component ready
		/// and at once queries the inventory for every listed SKU. This handler sets neither
		/// manualRestorePurchase nor _confirmOwnedPurchase, so OnQueryInventorySucceeded does
		/// nothing with this result unless one of those flags is already set.
		/// </summary>
		void OnBillingSupported()
		{
				Debug.Log("Billing is supported");
				isOpenIabReadyToUse = true;

				OpenIAB.queryInventory(new string[] {
                                                         SKU_ARCTIC_HARE,
                                                               SKU_BABY_SEAL ,
                                                               SKU_BABY,
                                                               SKU_DUDE,
                                                               SKU_SUPERHERO,
                                                               SKU_PRETTY_BETTY,
                                                               SKU_BOY ,
                                                               SKU_MALE_HERO,
                                                               SKU_CARIBOU,
                                                               SKU_CAT  ,
                                                               SKU_FEMALE_HERO,
                                                               SKU_CRAB ,
                                                               SKU_DALL_SHEEP,
                                                               SKU_DOG ,
                                                               SKU_DUCK,
                                                               SKU_DUCKLING ,
                                                               SKU_ESKIMO ,
                                                               SKU_ADAM  ,
                                                               SKU_GIRL  ,
                                                               SKU_GOAT  ,
                                                               SKU_KITTY_CAT ,
                                                               SKU_HORSE ,
                                                               SKU_GREEN_GEORGE  ,
                                                               SKU_SUPERGIRL  ,
                                                               SKU_PEACOCK  ,
                                                               SKU_TURTLE_TROOPER ,
                                                               SKU_PIG ,
                                                               SKU_REINDEER  ,
                                                               SKU_ROBOT  ,
                                                               SKU_SANTA_CLAUS ,
                                                               SKU_SCARE_CROW ,
                                                               SKU_TURKEY,
                                                               SKU_SHEEP ,
                                                               SKU_SNOPPY_DOG  ,
                                                               SKU_SNOW_OWL  ,
                                                               SKU_SNOW_MOUSE  ,
                                                               SKU_GRANDMA  ,
                                                               SKU_GRANDPA  ,
                                                               SKU_WEB_SUPERHERO ,
                                                               SKU_FLYING_SUPERHERO ,
                                                               SKU_JUMPING_JEREMY ,
                                                               SKU_VAMPIRE  ,
                                                               SKU_WALRUS ,
                                                               SKU_EVA,
                                                               SKU_WOLFMAN,
                                                               SKU_ZOMBIE,
                                                               SKU_COW,
                                                               SKU_SMALL_BOX,
                                                               SKU_MEDIUM_BOX,
                                                               SKU_HUGE_BOX,
                                                               SKU_MASAI_WARRIOR,
                                                               SKU_FLEE,
                                                               SKU_BIG_MAMA,
                                                               SKU_FATTY,
                                                               SKU_DRUNK,
                                                               SKU_HUNCHBACK,
                                                               SKU_WIZARD,
                                                               SKU_BIKER,
                                                               SKU_SOLDIER,
                                                               SKU_GLADIATOR,
                                                               SKU_ORC,
                                                               SKU_CYCLOPS,
                                                               SKU_ANGEL,
                                                               SKU_MANTIS_SHRIMP,
                                                               SKU_DODO,
                                                               SKU_SPIDER,
                                                               SKU_SEAHORSE,
                                                               SKU_COYOTE,
                                                               SKU_MEXICAN,
                                                               SKU_MOUSE,
                                                               SKU_NINJA,
                                                               SKU_JUDOKA,
                                                               SKU_AMERICAN_FOOTBALL_PLAYER,
                                                               SKU_SUMO,
                                                               SKU_FIRE_DRAGON,
                                                               SKU_T_REX,
                                                               SKU_JESUS_QUINTANA,
                                                               SKU_ASTRONAUT,
                                                               SKU_KNIGHT,
                                                               SKU_SULTAN,
                                                               SKU_MEDICINE_MAN,
                                                               SKU_GHOST,
                                                               SKU_CROSS_COUNTRY_SKIER,
                                                               SKU_MOLE,
                                                               SKU_BIGFOOT,
                                                               SKU_ALIEN,
                                                               SKU_INDIAN,
                                                               SKU_MARILYN,
                                                               SKU_COWBOY,
                                                               SKU_PIGMEE,
                                                               SKU_PELE,
                                                               SKU_AFRICAN_TRIBE_WARRIOR,
                                                               SKU_ABORIGINAL,
                                                               SKU_MACHIAVELLI,
                                                               SKU_VIKING,
                                                               SKU_FARAO,
                                                               SKU_GANGSTER,
                                                               SKU_MUMMY

                                                });
		}

		/// <summary>
		/// Only sets the ready flag back to false and logs the error; nothing here retries or tells
		/// the player.
		/// </summary>
		void OnBillingNotSupported(string error)
		{
				Debug.Log("Billing not supported: " + error);
				isOpenIabReadyToUse = false;
		}

		/// <summary>
		/// A successful inventory result can serve two purposes, chosen by two flags. It can
		/// confirm an already-owned purchase, or it can drive a manual restore. If both flags are
		/// set, both run in that order; if neither is set, the result is ignored.
		/// </summary>
		void OnQueryInventorySucceeded(Inventory inventory)
		{
        // The already-owned path turns each owned SKU into a display name and grants the first one
        // that equals characterToBuy. For example, buying "Yeti" fails as already owned;
        // sku_yeti_bigfoot maps to "Yeti", matches, and updateCharacterList("Yeti") runs once
        // before the loop stops. If nothing matches, nothing is granted.
        if (_confirmOwnedPurchase)
        {
            // Cleared before scanning, so that a later inventory result is not mistaken for
            // another owned-item check.
            _confirmOwnedPurchase = false;
            List<Purchase> ownedList = inventory.GetAllPurchases();
            for (int i = 0; i < ownedList.Count; i++)
            {
                if (mapCharNameFromSKU(ownedList[i].Sku) == characterToBuy)
                {
                    updateCharacterList(characterToBuy);
                    break;
                }
            }
        }

        // The restore path. It puts the panel into a busy state, collects every owned SKU as a
        // display name and passes the list to the replay coroutine.
        if (manualRestorePurchase)
        {
            
            if (RestoreCanvas != null)
            {
                // Shows the panel while the restore runs. The close button stays hidden until
                // updateBackEndCharName finishes and turns it back on.
                RestoreCanvas.SetActive(true);

                RestoreCanvas.transform.Find("Button").gameObject.SetActive(false);
                // LM is cached only in CS_StartMenu, so this line assumes the restore starts in
                // that scene.
                RestoreCanvas.transform.Find("Text").GetComponent<Text>().text =  LM.restoringPurchase;
            }
           

            // Cleared at once, so that later inventory results, such as the one from
            // OnBillingSupported, do not start the restore again.
            manualRestorePurchase = false;
            // A fresh list each time, holding display names rather than SKUs. Coin packs and any
            // SKU missing from mapCharNameFromSKU are added as "Default" and are replayed like the
            // rest.
            boughtCharacterList = new List<string>();

            List<Purchase> purchaseList = inventory.GetAllPurchases();

            for (int i = 0; i < purchaseList.Count; i++)
            {
                boughtCharacterList.Add(mapCharNameFromSKU(purchaseList[i].Sku));
            }
            // Passed to a coroutine, so names are sent one at a time with a pause instead of all
            // at once inside this callback.
            updateCharacterListFromRestore(boughtCharacterList);

        }

		}

		/// <summary>
		/// Only the owned-purchase flag is cleared. manualRestorePurchase stays set, so the next
		/// successful inventory result, from any query, still runs the restore.
		/// </summary>
		void OnQueryInventoryFailed(string error)
		{
				_confirmOwnedPurchase = false;
				Debug.Log("Query inventory failed: " + error);
		}

		/// <summary>
		/// Turns a bought SKU into its reward. Character SKUs pass their display name to
		/// updateCharacterList. Coin packs are consumed and then credited. Any SKU without a case
		/// only logs a warning and grants nothing.
		/// </summary>
		void OnPurchaseSucceded(Purchase purchase)
		{
				Debug.Log("Purchase succeded: " + purchase.Sku + "; Payload: " + purchase.DeveloperPayload);

				if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
				{
						return;
				}

				switch (purchase.Sku)
				{
				case SKU_ARCTIC_HARE : 
                    updateCharacterList("Arctic Hare");
					break;

				case SKU_BABY_SEAL :
                    updateCharacterList("Baby Seal");
					break;
				case SKU_BABY : 
                    updateCharacterList("Baby");
					break;

				case SKU_DUDE : 
                    updateCharacterList("Dude");
					break;


				case SKU_SUPERHERO : 
                    updateCharacterList("Superhero");
					break;


				case SKU_PRETTY_BETTY:
                    updateCharacterList("Pretty Betty");
					break;


				case SKU_BOY:
                    updateCharacterList("Boy");
					break;


				case SKU_MALE_HERO:
                    updateCharacterList("Male Hero");
					break;


				case SKU_CARIBOU:
                    updateCharacterList("Cariboe");
					break;


				case SKU_CAT:
                    updateCharacterList("Cat");
					break;


				case SKU_FEMALE_HERO:
                    updateCharacterList("Female Hero");
					break;


				case SKU_CRAB:
                    updateCharacterList("Crab");
					break;


				case SKU_DALL_SHEEP:
					updateCharacterList("Dall Sheep");
					break;


				case SKU_DOG:
					updateCharacterList("Dog");
					break;


				case SKU_DUCK:
					updateCharacterList("Duck");
					break;


				case SKU_DUCKLING:
					updateCharacterList("Duckling");
					break;


				case SKU_ESKIMO:
					updateCharacterList("Eskimo");
					break;


				case SKU_ADAM:
					updateCharacterList("Adam");
					break;


				case SKU_GIRL:
					updateCharacterList("Girl");
					break;


				case SKU_GOAT:
					updateCharacterList("Goat");
					break;


				case SKU_KITTY_CAT:
					updateCharacterList("Kitty the Cat");
					break;


				case SKU_HORSE:
					updateCharacterList("Horse");
					break;


				case SKU_GREEN_GEORGE:
					updateCharacterList("Green George");
					break;


				case SKU_SUPERGIRL:
					updateCharacterList("Supergirl");
					break;


				case SKU_PEACOCK:
					updateCharacterList("Peacock");
					break;


				case SKU_TURTLE_TROOPER:
					updateCharacterList("Turtle Trooper");
					break;


				case SKU_PIG:
					updateCharacterList("Pig");
					break;


				case SKU_REINDEER:
					updateCharacterList("Reindeer");
					break;


				case SKU_ROBOT:
					updateCharacterList("Robot");
					break;


				case SKU_SANTA_CLAUS:
					updateCharacterList("Santa Claus");
					break;


				case SKU_SCARE_CROW:
					updateCharacterList("Scarecrow");
					break;


				case SKU_SHEEP:
					updateCharacterList("Sheep");
					break;


				case SKU_SNOPPY_DOG:
					updateCharacterList("Snoopy Dog");
					break;


				case SKU_SNOW_OWL:
					updateCharacterList("Snow Owl");
					break;


				case SKU_SNOW_MOUSE:
					updateCharacterList("Snow Mouse");
					break;


				case SKU_GRANDMA:
					updateCharacterList("Grandma");
					break;


				case SKU_GRANDPA:
					updateCharacterList("Grandpa");
					break;


				case SKU_WEB_SUPERHERO:
					updateCharacterList("Web superhero");
					break;


				case SKU_FLYING_SUPERHERO:
					updateCharacterList("Flying Superhero");
					break;


				case SKU_JUMPING_JEREMY:
					updateCharacterList("Jumping Jeremy");
					break;


				case SKU_VAMPIRE:
					updateCharacterList("Vampire");
					break;


				case SKU_WALRUS:
					updateCharacterList("Walrus");
					break;


				case SKU_EVA:
					updateCharacterList("Eva");
					break;


				case SKU_WOLFMAN:
					updateCharacterList("Wolfman");
					break;


				case SKU_ZOMBIE:
					updateCharacterList("Zombie");
					break;


				// Reads "Coins" from PlayerPrefs, adds 400 and writes the total back, then unlocks
				// the character; 1200 saved coins become 1600, for example. The purchase is not
				// consumed here.
				case SKU_COW:
						int cashCows = PlayerPrefs.GetInt("Coins");
						cashCows += 400;
						PlayerPrefs.SetInt("Coins", cashCows);
						updateCharacterList("Cash Cow");

						break;

				case SKU_SMALL_BOX:
                        // Consumption is requested before the coins are credited, and the credit
                        // does not wait for OnConsumePurchaseSucceeded, so the coins are added
                        // even if consumption later fails.
                        OpenIAB.consumeProduct(purchase);
						increaseCoinCounter(500);
						break;

				case SKU_MEDIUM_BOX:
                        OpenIAB.consumeProduct(purchase);
						increaseCoinCounter(1000);
						break;

				case SKU_HUGE_BOX:
                        OpenIAB.consumeProduct(purchase);
						increaseCoinCounter(2500);
						break;

				case SKU_MASAI_WARRIOR:
					updateCharacterList("Masai Warrior");
					break;


				case SKU_FLEE:
					updateCharacterList("Flea");
					break;


				case SKU_BIG_MAMA:
					updateCharacterList("Big Mama");
					break;


				case SKU_FATTY:
					updateCharacterList("Fatty");
					break;


				case SKU_DRUNK:
					updateCharacterList("Drunk");
					break;


				case SKU_HUNCHBACK:
					updateCharacterList("HunchBack");
					break;


				case SKU_BIKER:
					updateCharacterList("Biker");
					break;


				case SKU_WIZARD:
					updateCharacterList("Wizard");
					break;


				case SKU_SOLDIER:
					updateCharacterList("Soldier");
					break;


				case SKU_GLADIATOR:
					updateCharacterList("Gladiator");
					break;


				case SKU_ORC:
					updateCharacterList("Orc");
					break;


				case SKU_CYCLOPS:
					updateCharacterList("Cyclops");
					break;


				case SKU_ANGEL:
					updateCharacterList("Angel");
					break;


				case SKU_MANTIS_SHRIMP:
					updateCharacterList("Mantis Shrimp");
					break;


				case SKU_DODO:
					updateCharacterList("Dodo");
					break;


				case SKU_SPIDER:
					updateCharacterList("Spider");
					break;


				case SKU_SEAHORSE:
					updateCharacterList("Seahorse");
					break;


				case SKU_COYOTE:
					updateCharacterList("Coyote");
					break;


				case SKU_MEXICAN:
					updateCharacterList("Mexican");
					break;


				case SKU_MOUSE:
					updateCharacterList("Mouse");
					break;


				case SKU_NINJA:
					updateCharacterList("Ninja");
					break;


				case SKU_JUDOKA:
					updateCharacterList("Judoka");
					break;


				case SKU_AMERICAN_FOOTBALL_PLAYER:
					updateCharacterList("American Football Player");
					break;


				case SKU_SUMO:
					updateCharacterList("Sumo");
					break;


				case SKU_FIRE_DRAGON:
					updateCharacterList("Fire Dragon");
					break;


				case SKU_T_REX:
					updateCharacterList("T - Rex");
					break;


				case SKU_JESUS_QUINTANA:
					updateCharacterList("Bowler");
					break;


				case SKU_ASTRONAUT:
					updateCharacterList("Astronaut");
					break;


				case SKU_KNIGHT:
					updateCharacterList("Knight");
					break;


				case SKU_SULTAN:
					updateCharacterList("Sultan");
					break;


				case SKU_MEDICINE_MAN:
					updateCharacterList("Medicine Man");
					break;


				case SKU_GHOST:
					updateCharacterList("Ghost");
					break;


				case SKU_MOLE:
					updateCharacterList("Mole");
					break;


				case SKU_CROSS_COUNTRY_SKIER:
					updateCharacterList("Cross Country Skier");
					break;


				case SKU_BIGFOOT:
					updateCharacterList("Yeti");
					break;


				case SKU_ALIEN:
					updateCharacterList("Alien");
					break;


				case SKU_INDIAN:
					updateCharacterList("Indian");
					break;


				case SKU_COWBOY:
					updateCharacterList("Cowboy");
					break;


				case SKU_MARILYN:
					updateCharacterList("Marilyn Monroe");
					break;


				case SKU_PIGMEE:
					updateCharacterList("Pygmy");
					break;


				case SKU_PELE:
					updateCharacterList("Hero");
					break;


				case SKU_MACHIAVELLI:
					updateCharacterList("Machiavelli");
					break;


				case SKU_AFRICAN_TRIBE_WARRIOR:
					updateCharacterList("African Tribe Warrior");
					break;


				case SKU_ABORIGINAL:
					updateCharacterList("Aboriginal");
					break;


				case SKU_VIKING:
					updateCharacterList("Viking");
					break;


				case SKU_FARAO:
					updateCharacterList("Farao");
					break;


				case SKU_GANGSTER:
					updateCharacterList("Gangster");
					break;


				case SKU_MUMMY:
					updateCharacterList("Mummy");
					break;



				// An unhandled SKU is logged as a warning and changes no state.
				default: 
						Debug.LogWarning("Unknown SKU: " + purchase.Sku);
						break;
				}
		}
		/// <summary>
		/// The inverse of the name switch in buyCharacterInApp. Its strings must match those labels
		/// exactly, because OnQueryInventorySucceeded compares its result with characterToBuy. The
		/// restore also sends these names on to the menu.
		/// </summary>
		string mapCharNameFromSKU(string sku_name)
		{
			switch (sku_name)
			{
			case SKU_ARCTIC_HARE: return "Arctic Hare";

			case SKU_BABY_SEAL: return "Baby Seal";

			case SKU_BABY: return "Baby";


			case SKU_DUDE: return "Dude";


			case SKU_SUPERHERO: return "Superhero";


			case SKU_PRETTY_BETTY: return "Pretty Betty";


			case SKU_BOY: return "Boy";


			case SKU_MALE_HERO: return "Male Hero";


			case SKU_CARIBOU: return "Cariboe";


			case SKU_CAT: return "Cat";


			case SKU_FEMALE_HERO: return "Female Hero";


			case SKU_CRAB: return "Crab";


			case SKU_DALL_SHEEP:return "Dall Sheep";


			case SKU_DOG: return "Dog";


			case SKU_DUCK: return "Duck";


			case SKU_DUCKLING: return "Duckling";


			case SKU_ESKIMO: return "Eskimo";


			case SKU_ADAM: return "Adam";


			case SKU_GIRL: return "Girl";


			case SKU_GOAT: return "Goat";


			case SKU_KITTY_CAT: return "Kitty the Cat";


			case SKU_HORSE: return "Horse";


			case SKU_GREEN_GEORGE:return "Green George";


			case SKU_SUPERGIRL:return "Supergirl";


			case SKU_PEACOCK:return "Peacock";


			case SKU_TURTLE_TROOPER:return "Turtle Trooper";


			case SKU_PIG:return "Pig";


			case SKU_REINDEER:return "Reindeer";


			case SKU_ROBOT:return "Robot";


			case SKU_SANTA_CLAUS:return "Santa Claus";


			case SKU_SCARE_CROW:return "Scarecrow";


			case SKU_SHEEP:return "Sheep";


			case SKU_SNOPPY_DOG:return "Snoopy Dog";


			case SKU_SNOW_OWL:return "Snow Owl";


			case SKU_SNOW_MOUSE:return "Snow Mouse";


			case SKU_GRANDMA:return "Grandma";


			case SKU_GRANDPA:return "Grandpa";


			case SKU_WEB_SUPERHERO:return "Web superhero";


			case SKU_FLYING_SUPERHERO:return "Flying Superhero";


			case SKU_JUMPING_JEREMY:return "Jumping Jeremy";


			case SKU_VAMPIRE:return "Vampire";


			case SKU_WALRUS:return "Walrus";
					

			case SKU_EVA:return "Eva";


			case SKU_WOLFMAN:return "Wolfman";


			case SKU_ZOMBIE:return "Zombie";


			case SKU_COW:return "Cash Cow";



			case SKU_MASAI_WARRIOR:return "Masai Warrior";


			case SKU_FLEE:return "Flea";


			case SKU_BIG_MAMA:return "Big Mama";


			case SKU_FATTY:return "Fatty";


			case SKU_DRUNK:return "Drunk";


			case SKU_HUNCHBACK:return "HunchBack";


			case SKU_BIKER:return "Biker";


			case SKU_WIZARD:return "Wizard";


			case SKU_SOLDIER:return "Soldier";


			case SKU_GLADIATOR:return "Gladiator";


			case SKU_ORC:return "Orc";


			case SKU_CYCLOPS:return "Cyclops";


			case SKU_ANGEL:return "Angel";


			case SKU_MANTIS_SHRIMP:return "Mantis Shrimp";


			case SKU_DODO:return "Dodo";


			case SKU_SPIDER:return "Spider";


			case SKU_SEAHORSE:return "Seahorse";


			case SKU_COYOTE:return "Coyote";


			case SKU_MEXICAN:return "Mexican";


			case SKU_MOUSE:return "Mouse";


			case SKU_NINJA:return "Ninja";


			case SKU_JUDOKA:return "Judoka";


			case SKU_AMERICAN_FOOTBALL_PLAYER:return "American Football Player";


			case SKU_SUMO:return "Sumo";


			case SKU_FIRE_DRAGON:return "Fire Dragon";


			case SKU_T_REX:return "T - Rex";


			case SKU_JESUS_QUINTANA:return "Bowler";


			case SKU_ASTRONAUT:return "Astronaut";


			case SKU_KNIGHT:return "Knight";


			case SKU_SULTAN:return "Sultan";


			case SKU_MEDICINE_MAN:return "Medicine Man";


			case SKU_GHOST:return "Ghost";


			case SKU_MOLE:return "Mole";


			case SKU_CROSS_COUNTRY_SKIER:return "Cross Country Skier";


			case SKU_BIGFOOT:return "Yeti";


			case SKU_ALIEN:return "Alien";


			case SKU_INDIAN:return "Indian";


			case SKU_COWBOY:return "Cowboy";

			case SKU_MARILYN:return "Marilyn Monroe";


			case SKU_PIGMEE:return "Pygmy";


			case SKU_PELE:return "Hero";


			case SKU_MACHIAVELLI:return "Machiavelli";


			case SKU_AFRICAN_TRIBE_WARRIOR:return "African Tribe Warrior";


			case SKU_ABORIGINAL:return "Aboriginal";


			case SKU_VIKING:return "Viking";


			case SKU_FARAO:return "Farao";


			case SKU_GANGSTER:return "Gangster";


			case SKU_MUMMY:return "Mummy";
                    // Any SKU without a case, including the three coin packs and a null argument,
                    // returns "Default"; a switch on a null string matches no case label.
                    default : return "Default";
			}

		}
		/// <summary>
		/// Adds coins to the "Coins" value in PlayerPrefs. In the start menu it then shows the coin
		/// congratulations and reports the purchase's revenue to three trackers.
		/// </summary>
		void increaseCoinCounter(int coins)
		{
				int currentCoins = PlayerPrefs.GetInt("Coins");
				int newCoins = currentCoins + coins;
				PlayerPrefs.SetInt("Coins", newCoins);

				float newRevenue = 0f;
				// Only the three pack sizes have a price here; any other amount reports a revenue
				// of 0.
				switch (coins)
				{
				case 500: newRevenue = 5f;
						break;
				case 1000: newRevenue = 10f;
						break;
				case 2500: newRevenue = 25f;
						break;
				}

				// The revenue sent to the trackers is the pack price times 1.09. For a 1000-coin
				// pack that is 10 × 1.09 = 10.9.
				float revenueParam = newRevenue * 1.09f;

				// Outside CS_StartMenu the coins are still saved, but no congratulations are shown
				// and no revenue is tracked.
				if(Application.loadedLevelName.Equals("CS_StartMenu"))
				{
						CharacterController cc = GetComponent<CharacterController>();
						// The amount is sent as a string, such as "500", because adding
						// string.Empty converts the int.
						cc.SendMessage("showCongratsMenuForCoins", coins+string.Empty);


						// All three trackers receive the same figure; FUS must already have been
						// assigned in Start for the last call to work.
						AdjustController.instance.trackRevenue(revenueParam);
						FlurryUtility.instance.trackRevenue(revenueParam);
                    FUS.setFyberInAppAmount(revenueParam);
				}
		}

		/// <summary>
		/// Logs the failure and clears the payment flag. For the already-owned code it also starts
		/// an inventory check that can still grant the character the player asked for.
		/// </summary>
		void OnPurchaseFailed(int errorCode, string error)
		{
				Debug.Log("Purchase failed: " + error + " error code " + errorCode);

				if (errorCode == 7) /* Purchase is already owned - entitlement can be restored but the UI starts  purchasing flow*/
				{
						_confirmOwnedPurchase = true;
						// An inventory query with no SKU list. Its result reaches
						// OnQueryInventorySucceeded, where _confirmOwnedPurchase makes it search
						// the owned purchases for characterToBuy.
						OpenIAB.queryInventory();
				}
                // Reset on every failure, including the already-owned case, before the inventory
                // answer comes back.
                _processingPayment = false;
		}

		/// <summary>
		/// Only logs which pack was consumed. The coins were already credited in OnPurchaseSucceded
		/// when consumption was requested.
		/// </summary>
		void OnConsumePurchaseSucceeded(Purchase purchase)
		{
				switch (purchase.Sku)
				{
				case SKU_SMALL_BOX : 
						print("consume succeded sku_small_box");
						break;
				case SKU_MEDIUM_BOX : 
						print("consume succeded  sku_medium_box");
						break;
				case SKU_HUGE_BOX : 
						print("consume succeded  sku_huge_box");
						break;
				}
				Debug.Log("Consume purchase succeded: " + purchase.ToString());

				
                // A finished consumption clears the payment flag, just as a failed purchase does.
                _processingPayment = false;
            }

		/// <summary>
		/// A failed consumption is only logged; the coins credited earlier are kept.
		/// </summary>
		void OnConsumePurchaseFailed(string error)
		{
				Debug.Log("Consume purchase failed: " + error);
                _processingPayment = false;
            }

		/// <summary>
		/// This callback and the two restore callbacks below only log. Restoring in this class goes
		/// through QueryInventory and the inventory result instead.
		/// </summary>
		void OnTransactionRestored(string sku)
		{
				Debug.Log("Transaction restored: " + sku);
		}

		void OnRestoreSucceeded()
		{
				Debug.Log("Transactions restored successfully");
		}

		void OnRestoreFailed(string error)
		{
				Debug.Log("Transaction restore failed: " + error);
		}





		/// <summary>
		/// Entry point for buying: maps a display name to its SKU and asks OpenIAB to purchase it.
		/// The result arrives later through OnPurchaseSucceded or OnPurchaseFailed.
		/// </summary>
		public void buyCharacterInApp(string characterName)
		{
				print("starting of buying char inapp "+characterName);
               

				// Both fields get the name before the store call, because an already-owned failure
				// later looks up characterToBuy.
				characterToBuy = characterName;
				_characterName = characterName;
                // The labels must equal the strings that mapCharNameFromSKU returns; "Cariboe",
                // for example, buys SKU_CARIBOU. Every call passes an empty developer payload.
                switch (_characterName)
                {
                    case "Male Hero": OpenIAB.purchaseProduct(SKU_MALE_HERO, string.Empty);
                    break;

                    case "Female Hero": OpenIAB.purchaseProduct(SKU_FEMALE_HERO, string.Empty);
                    break;

                    case "Adam": OpenIAB.purchaseProduct(SKU_ADAM, string.Empty);
                    break;

                    case "Snoopy Dog": OpenIAB.purchaseProduct(SKU_SNOPPY_DOG, string.Empty);
                    break;

                    case "Arctic Hare":OpenIAB.purchaseProduct(SKU_ARCTIC_HARE, string.Empty);
					break;

				case "Baby Seal":OpenIAB.purchaseProduct(SKU_BABY_SEAL, string.Empty);
					break;

				case "Dude":OpenIAB.purchaseProduct(SKU_DUDE, string.Empty);
					break;


				case "Cariboe":	OpenIAB.purchaseProduct(SKU_CARIBOU, string.Empty);
					break;


				case "Cat":	OpenIAB.purchaseProduct(SKU_CAT, string.Empty);
					break;

				// The cash cow is bought like any character. Its 400-coin bonus is applied only
				// when the purchase succeeds.
				case "Cash Cow":	OpenIAB.purchaseProduct(SKU_COW, string.Empty);
						break;


				case "Dall Sheep":	OpenIAB.purchaseProduct(SKU_DALL_SHEEP, string.Empty);
					break;


				case "Dog":	OpenIAB.purchaseProduct(SKU_DOG, string.Empty);
					break;


				case "Duck":	OpenIAB.purchaseProduct(SKU_DUCK, string.Empty);
					break;


				case "Duckling": OpenIAB.purchaseProduct(SKU_DUCKLING, string.Empty);
					break;


				case "Girl":	OpenIAB.purchaseProduct(SKU_GIRL, string.Empty);
					break;


				case "Goat":	OpenIAB.purchaseProduct(SKU_GOAT, string.Empty);
					break;

				case "Grandma":	OpenIAB.purchaseProduct(SKU_GRANDMA, string.Empty);
					break;

				case "Grandpa":	OpenIAB.purchaseProduct(SKU_GRANDPA, string.Empty);
					break;



				case "Kitty the Cat":	OpenIAB.purchaseProduct(SKU_KITTY_CAT, string.Empty);
					break;



				case "Horse": OpenIAB.purchaseProduct(SKU_HORSE, string.Empty);
					break;

				case "Pig": OpenIAB.purchaseProduct(SKU_PIG, string.Empty);
					break;


				case "Reindeer":	OpenIAB.purchaseProduct(SKU_REINDEER, string.Empty);
					break;


				case "Sheep":	OpenIAB.purchaseProduct(SKU_SHEEP, string.Empty);
					break;


				case "Snow Owl":	OpenIAB.purchaseProduct(SKU_SNOW_OWL, string.Empty);
					break;

				case "Snow Mouse": OpenIAB.purchaseProduct(SKU_SNOW_MOUSE, string.Empty);
					break;

                    case "Turkey" : OpenIAB.purchaseProduct(SKU_TURKEY, string.Empty);
                    break;


				case "Walrus":	OpenIAB.purchaseProduct(SKU_WALRUS, string.Empty);
					break;


				case "Peacock":	OpenIAB.purchaseProduct(SKU_PEACOCK, string.Empty);
					break;


				case "Baby":	OpenIAB.purchaseProduct(SKU_BABY, string.Empty);
					break;


				case "Jumping Jeremy":	OpenIAB.purchaseProduct(SKU_JUMPING_JEREMY, string.Empty);
					break;


				case "Turtle Trooper":	OpenIAB.purchaseProduct(SKU_TURTLE_TROOPER, string.Empty);
					break;


				case "Robot":	OpenIAB.purchaseProduct(SKU_ROBOT, string.Empty);
					break;


				case "Eva":	OpenIAB.purchaseProduct(SKU_EVA, string.Empty);
					break;


				case "Crab":	OpenIAB.purchaseProduct(SKU_CRAB, string.Empty);
					break;


				case "Green George":	OpenIAB.purchaseProduct(SKU_GREEN_GEORGE, string.Empty);
					break;


				case "Wolfman":	OpenIAB.purchaseProduct(SKU_WOLFMAN, string.Empty);
					break;


				case "Vampire":	OpenIAB.purchaseProduct(SKU_VAMPIRE, string.Empty);
					break;


				case "Flying Superhero":	OpenIAB.purchaseProduct(SKU_FLYING_SUPERHERO, string.Empty);
					break;


				case "Boy":	OpenIAB.purchaseProduct(SKU_BOY, string.Empty);
					break;


				case "Supergirl":	OpenIAB.purchaseProduct(SKU_SUPERGIRL, string.Empty);
					break;


				case "Eskimo":	OpenIAB.purchaseProduct(SKU_ESKIMO, string.Empty);
					break;


				case "Zombie":	OpenIAB.purchaseProduct(SKU_ZOMBIE, string.Empty);
					break;


				case "Pretty Betty":	OpenIAB.purchaseProduct(SKU_PRETTY_BETTY, string.Empty);
					break;


				case "Web superhero":	OpenIAB.purchaseProduct(SKU_WEB_SUPERHERO, string.Empty);
					break;


				case "Superhero":	OpenIAB.purchaseProduct(SKU_SUPERHERO, string.Empty);
					break;


				case "Scarecrow":	OpenIAB.purchaseProduct(SKU_SCARE_CROW, string.Empty);
					break;


				case "Santa Claus":	OpenIAB.purchaseProduct(SKU_SANTA_CLAUS, string.Empty);
					break;




				// The three coin packs are bought through the same method using price labels:
				// "Euro 5" buys the small box, which OnPurchaseSucceded credits with 500 coins.
				case "Euro 5": OpenIAB.purchaseProduct(SKU_SMALL_BOX, string.Empty);
					break;

				case "Euro 10":OpenIAB.purchaseProduct(SKU_MEDIUM_BOX, string.Empty);
					break;

				case "Euro 25":OpenIAB.purchaseProduct(SKU_HUGE_BOX, string.Empty);
					break;



				case "Masai Warrior":	OpenIAB.purchaseProduct(SKU_MASAI_WARRIOR, string.Empty);
					break;


				case "Flea":	OpenIAB.purchaseProduct(SKU_FLEE, string.Empty);
					break;


				case "Big Mama":	OpenIAB.purchaseProduct(SKU_BIG_MAMA, string.Empty);
					break;


				case "Fatty":	OpenIAB.purchaseProduct(SKU_FATTY, string.Empty);
					break;


				case "Drunk":	OpenIAB.purchaseProduct(SKU_DRUNK, string.Empty);
					break;


				case "HunchBack":	OpenIAB.purchaseProduct(SKU_HUNCHBACK, string.Empty);
					break;


				case "Biker":	OpenIAB.purchaseProduct(SKU_BIKER, string.Empty);
					break;

				case "Wizard":	OpenIAB.purchaseProduct(SKU_WIZARD, string.Empty);
					break;


				case "Soldier":	OpenIAB.purchaseProduct(SKU_SOLDIER, string.Empty);
					break;


				case "Gladiator":	OpenIAB.purchaseProduct(SKU_GLADIATOR, string.Empty);
					break;


				case "Orc":	OpenIAB.purchaseProduct(SKU_ORC, string.Empty);
					break;


				case "Cyclops":	OpenIAB.purchaseProduct(SKU_CYCLOPS, string.Empty);
					break;


				case "Angel":	OpenIAB.purchaseProduct(SKU_ANGEL, string.Empty);
					break;


				case "Coyote":	OpenIAB.purchaseProduct(SKU_COYOTE, string.Empty);
					break;


				case "Dodo":	OpenIAB.purchaseProduct(SKU_DODO, string.Empty);
					break;


				case "Mantis Shrimp":	OpenIAB.purchaseProduct(SKU_MANTIS_SHRIMP, string.Empty);
					break;


				case "Mexican":	OpenIAB.purchaseProduct(SKU_MEXICAN, string.Empty);
					break;


				case "Seahorse":	OpenIAB.purchaseProduct(SKU_SEAHORSE, string.Empty);
					break;


				case "Spider":	OpenIAB.purchaseProduct(SKU_SPIDER, string.Empty);
					break;


				case "American Football Player":	OpenIAB.purchaseProduct(SKU_AMERICAN_FOOTBALL_PLAYER, string.Empty);
					break;


				case "Mouse":	OpenIAB.purchaseProduct(SKU_MOUSE, string.Empty);
					break;


				case "Ninja":	OpenIAB.purchaseProduct(SKU_NINJA, string.Empty);
					break;


				case "Sumo":	OpenIAB.purchaseProduct(SKU_SUMO, string.Empty);
					break;


				case "Astronaut":	OpenIAB.purchaseProduct(SKU_ASTRONAUT, string.Empty);
					break;


				case "Bowler":	OpenIAB.purchaseProduct(SKU_JESUS_QUINTANA, string.Empty);
					break;


				case "T - Rex":	OpenIAB.purchaseProduct(SKU_T_REX, string.Empty);
					break;


				case "Fire Dragon":	OpenIAB.purchaseProduct(SKU_FIRE_DRAGON, string.Empty);
					break;


				case "Judoka":	OpenIAB.purchaseProduct(SKU_JUDOKA, string.Empty);
					break;


				case "Knight":	OpenIAB.purchaseProduct(SKU_KNIGHT, string.Empty);
					break;


				case "Cross Country Skier":	OpenIAB.purchaseProduct(SKU_CROSS_COUNTRY_SKIER, string.Empty);
					break;


				case "Ghost":	OpenIAB.purchaseProduct(SKU_GHOST, string.Empty);
					break;


				case "Medicine Man":	OpenIAB.purchaseProduct(SKU_MEDICINE_MAN, string.Empty);
					break;


				case "Mole":	OpenIAB.purchaseProduct(SKU_MOLE, string.Empty);
					break;


				case "Sultan":	OpenIAB.purchaseProduct(SKU_SULTAN, string.Empty);
					break;


				case "Yeti":	OpenIAB.purchaseProduct(SKU_BIGFOOT, string.Empty);
					break;


				case "Alien":	OpenIAB.purchaseProduct(SKU_ALIEN, string.Empty);
					break;


				case "Cowboy":	OpenIAB.purchaseProduct(SKU_COWBOY, string.Empty);
					break;


				case "Indian":	OpenIAB.purchaseProduct(SKU_INDIAN, string.Empty);
					break;


				case "Marilyn Monroe":	OpenIAB.purchaseProduct(SKU_MARILYN, string.Empty);
					break;


				case "Pygmy":	OpenIAB.purchaseProduct(SKU_PIGMEE, string.Empty);
					break;


				case "Hero":	OpenIAB.purchaseProduct(SKU_PELE, string.Empty);
					break;


				case "Machiavelli":	OpenIAB.purchaseProduct(SKU_MACHIAVELLI, string.Empty);
					break;


				case "African Tribe Warrior":	OpenIAB.purchaseProduct(SKU_AFRICAN_TRIBE_WARRIOR, string.Empty);
					break;


				case "Aboriginal":	OpenIAB.purchaseProduct(SKU_ABORIGINAL, string.Empty);
					break;


				case "Viking":	OpenIAB.purchaseProduct(SKU_VIKING, string.Empty);
					break;


				case "Farao":	OpenIAB.purchaseProduct(SKU_FARAO, string.Empty);
					break;


				case "Gangster":	OpenIAB.purchaseProduct(SKU_GANGSTER, string.Empty);
					break;


				case "Mummy":	OpenIAB.purchaseProduct(SKU_MUMMY, string.Empty);
					break;


					// An unmatched name starts no purchase and is only printed. characterToBuy and
					// _characterName still keep it.
					default: print("wrong name "+_characterName);
						break;
				}

		}

		/// <summary>
		/// Delivers an unlocked character to whichever scene is loaded. In the start menu it tells
		/// the menu and the character screen, with a five-second guard against repeats. In CS_Game
		/// it calls the game controller directly. In any other scene it does nothing.
		/// </summary>
		void updateCharacterList(string charName)
		{
				// Take two unlocks in the start menu within five seconds. The first sets
				// isPurchaseGoing and is delivered. The second fails this test and then also fails
				// the CS_Game test below, so it is dropped.
				if (Application.loadedLevelName.Equals("CS_StartMenu") && !isPurchaseGoing)
				{
						isPurchaseGoing = true;
						// DontRequireReceiver lets the message pass without an error if nothing on
						// the object has a method named updateCharacterList.
						_startUpMenuControllerScript.SendMessage("updateCharacterList", charName, SendMessageOptions.DontRequireReceiver);
						// Invoked by method name, so renaming resetIsPurchase would leave
						// isPurchaseGoing stuck at true and block every later unlock in the start
						// menu.
						Invoke("resetIsPurchase", 5.0f);

						// These two messages use the default SendMessage option, which needs a
						// receiver on CC's GameObject.
						CC.SendMessage("showBuyButtonFromInApp",charName+string.Empty);
						CC.SendMessage("showCongratsMenuForCharacter",charName+string.Empty);
				}
				else if(Application.loadedLevelName.Equals("CS_Game"))
				{
						// In the game scene the unlock goes straight to RAGameController on this
						// object, with no five-second guard.
						RoadCrossing.RAGameController gameController =GetComponent<RoadCrossing.RAGameController>();
						gameController.updateCharacterList(charName);

				}
		}

    /// <summary>
    /// Runs the replay as a coroutine on this component, so it stops if this GameObject is disabled
    /// or destroyed before it finishes.
    /// </summary>
    void updateCharacterListFromRestore(List<string> sku_name)
    {
        StartCoroutine( updateBackEndCharName(sku_name));
    }

    /// <summary>
    /// Replays restored names one at a time. For each name it updates a counter on the panel and
    /// sends the name to the menu, then waits. When the list runs out it shows the restored message
    /// and turns the close button back on.
    /// </summary>
    IEnumerator updateBackEndCharName(List<string> boughtCharList)
    {
        // Works on its own copy, so removing names here leaves the list it was given intact.
        List<string> localList = new List<string>();

        foreach (string st in boughtCharList)
            localList.Add(st);
         


        // Looked up once for the counter; the final message near the end looks the child up again
        // by name.
        Text t = RestoreCanvas.transform.Find("Text").GetComponent<Text>();
        int index = 1;
        int totalCount = localList.Count;

        // Each pass sends the head of localList, waits one frame plus 0.8 seconds, then removes
        // that head. With two names: pass 1 shows 1/2 and sends the first, pass 2 shows 2/2 and
        // sends the second, and pass 3 finds the list empty, waits once more and finishes, about
        // 2.4 seconds in all. An empty list finishes after a single wait.
        while(true)
        {

            if( localList.Count > 0)
            {
                print("char Name "+localList[0]);

                // Shows progress as the localised restoring text followed by "index/total", e.g.
                // "… 3/7".
                t.text = LM.restoringPurchase +" "+index+"/"+totalCount;
                // Sends the same menu message as updateCharacterList but skips its five-second
                // guard and both congratulation messages.
                _startUpMenuControllerScript.SendMessage("updateCharacterList", localList[0], SendMessageOptions.DontRequireReceiver);
            }
            // The frame yield comes before the timed wait, so each step lasts slightly more than
            // 0.8 seconds.
            yield return null;
            yield return new WaitForSeconds(0.8f);
            // The empty check runs after the wait, so the last name gets a full step on screen
            // before the restored message appears.
            if (localList.Count == 0)
            {
                RestoreCanvas.transform.Find("Text").GetComponent<Text>().text = LM.purchaseRestored;
                RestoreCanvas.transform.Find("Button").gameObject.SetActive(true);
                break;
            }
            // index is the next position to display and moves in step with the removal below, so
            // it always equals the number of names sent so far plus one.
            index++;
            localList.RemoveAt(0);
        }
    }


		/// <summary>
		/// Invoked by name from updateCharacterList five seconds after a start-menu unlock, which
		/// lets the next unlock through.
		/// </summary>
		void resetIsPurchase()
		{
				isPurchaseGoing = false;
		}


    /// <summary>
    /// Hides the restore panel when one is assigned; a null RestoreCanvas is ignored.
    /// </summary>
    void dismissRestorePanel()
    {
        if (RestoreCanvas != null)
        {
            RestoreCanvas.SetActive(false);
        }
    }
}
