/*
 * Runs a character preview zone. When a character's collider enters, the code reads the name of
 * that collider's first child and maps it through getCharacterName to a display name, a share
 * identifier and optional ability text. It sends localization keys to the LocalizationManager on
 * the StartMenuController object and asks that object's CharacterController to show a buy button.
 * On entry the child's CharacterRotate is switched into a staying, rotating state, and on exit
 * into a zoom-out state, when the buy button is hidden and the child is turned to a fixed angle.
 * While a collider stays, its child animation is replayed at most once every four seconds. A
 * separate path saves a given texture as a PNG and, outside the editor, shares it through an
 * Android send intent.
 */
using UnityEngine;
using System.Collections;
using System;
using System.CodeDom.Compiler;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Works through Unity trigger callbacks, so a collider marked as trigger and a Rigidbody must be
/// involved on this object or the other one. Every entering or leaving collider needs at least one
/// child, and that child needs a CharacterRotate component, because the enter and exit paths read
/// GetChild(0) and that component without checks.
/// </summary>
public class UICollision : MonoBehaviour
{
    public Text characterName;
    GameObject mainController;
    /// <summary>
    /// This is a MonoBehaviour named CharacterController, not Unity's movement component, because
    /// the code starts coroutines on it by name. Start fills it before any trigger can use it.
    /// </summary>
    CharacterController charControllerScript;
    string characterNameString;
    /// <summary>
    /// Set to the entered collider's first child on each entry. Other scripts in the same assembly
    /// can read it as the currently previewed model.
    /// </summary>
    internal GameObject meshObj;
    /// <summary>
    /// True while a playAnimationIfExist wait is pending. OnTriggerStay fires on every physics
    /// step, and this flag keeps it from stacking one coroutine per step.
    /// </summary>
    bool isAnimationPlaying;
    /// <summary>
    /// First child of the last collider to leave. Update polls its local z to end the zoom-out
    /// state.
    /// </summary>
    GameObject exitObj; 
    /// <summary>
    /// Handle of the pending playAnimationIfExist run, kept so FuncOntriggerExit can stop that
    /// exact run.
    /// </summary>
    IEnumerator coroutine;
    /// <summary>
    /// Set by FuncOntriggerExit. Cleared on entry, on every stay step, or when Update sees exitObj
    /// back at normalPosition's depth.
    /// </summary>
    bool zoomOut;
    /// <summary>
    /// Only the z value, 234, is read, as the depth threshold in Update.
    /// </summary>
    Vector3 normalPosition = new Vector3(-1.99f, -65f, 234);
    Vector3 frontPosition = new Vector3(-1.99f, 42.4f, -266.19f);
    LocalizationManager LM;
	/// <summary>
	/// Share identifier of the current character. It starts as the text "null", not a null
	/// reference. getCharacterName overwrites it only in branches that assign it; otherwise the
	/// previous character's value stays.
	/// </summary>
	internal string shareCharacterName="null";
	GameObject currentCharacterObj;
	/// <summary>
	/// Ability text of the current character, public for other scripts but hidden from the
	/// Inspector. getCharacterName assigns it only for characters that have an ability, so a
	/// character without one leaves the earlier text in place.
	/// </summary>
	[HideInInspector]
	public string specialPowerText=string.Empty;
    
	// Use this for initialization
    void Start()
    {       
        zoomOut = false;
        // Looked up once by exact name. If no active object with this name exists, Find returns
        // null and the GetComponent calls below throw, leaving both cached references empty for
        // every later trigger.
        mainController = GameObject.Find("StartMenuController");
        charControllerScript = mainController.GetComponent<CharacterController>(); 
        LM = mainController.GetComponent<LocalizationManager>();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Update does work only while zoomOut is set. Once exitObj's local z reaches the
        // threshold, for example 234.5 >= 234, the flag is cleared. This class never moves exitObj
        // itself; it only watches it.
        if (zoomOut)
        {
            if (exitObj.transform.localPosition.z >= normalPosition.z)
            {
                zoomOut = false;
            }
        }
    } 

	/// <summary>
	/// Uses the string overload of StartCoroutine, which passes the collider as the single argument
	/// of startProcessing.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		StartCoroutine("startProcessing", other);
	}

	/// <summary>
	/// Handles an entry a frame late. It resolves the name and texts, asks for the buy button,
	/// remembers the entered object and its model, plays any animation once and turns on the
	/// CharacterRotate preview state.
	/// </summary>
	IEnumerator startProcessing(Collider other)
	{
		// Waits until the end of the current frame, so the entry work runs after the rest of this
		// frame's updates and rendering.
		yield return new WaitForEndOfFrame();
		zoomOut = false;
		// Assumes the entered object has at least one child. GetChild(0) fails on an object with
		// none.
		Transform child = other.transform.GetChild(0);
		// Must run before the parameter array is built, because getCharacterName is what assigns
		// specialPowerText for this character. It also sends the heading and ability keys to LM as
		// side effects.
		String charNameText = getCharacterName(child.name);
		currentCharacterObj = other.gameObject;
		// Both strings travel in one object array because a coroutine started by name accepts only
		// one argument. showBuyButton receives the name first and the ability text second.
		object[] parms = new object[]{ charNameText, specialPowerText };

		charControllerScript.StartCoroutine("showBuyButton", parms);
		meshObj = child.gameObject;
		// Plays the child's default clip once on entry if it has an Animation component. Children
		// without one are simply not animated.
		if (child.GetComponent<Animation>() != null)
		{
			child.GetComponent<Animation>().Play();

		}
		// GetComponent returns null when the child lacks CharacterRotate, and the next assignment
		// would then throw. For this reason every previewed model needs that component.
		CharacterRotate chRotSc = child.GetComponent<CharacterRotate>();
		// Enters the preview state: enabled, staying and rotating, with zoom-out off.
		// coroutineOnTriggerExit writes the opposite values for the three flags.
		chRotSc.enabled = true;
		chRotSc.isStay = true;                      
		chRotSc.zoomOut = false;
		chRotSc.isRotate = true;
	}
    
    void OnTriggerStay(Collider other)
    {        
        // Keeps zoomOut cleared for as long as any collider remains inside. This overrides the
        // flag FuncOntriggerExit set for a previous character.
        zoomOut = false;
        // Starts a new replay check only when none is pending. The handle is stored so an exit can
        // cancel it.
        if (!isAnimationPlaying)
        {
            isAnimationPlaying = true;
            coroutine = playAnimationIfExist(other);
            StartCoroutine(coroutine);
        }
    }

    /// <summary>
    /// Waits four seconds, then starts the child's default clip only if it is not already playing,
    /// so a running clip is not restarted. Clearing the flag at the end lets the next stay step
    /// begin another four-second wait. The result is at most one replay check every four seconds
    /// while a collider remains.
    /// </summary>
    IEnumerator playAnimationIfExist(Collider other)
    {
        yield return new WaitForSeconds(4f);
        if (other.transform.GetChild(0).GetComponent<Animation>() != null)
        {
            if (!other.transform.GetChild(0).GetComponent<Animation>().isPlaying)
            {
                other.transform.GetChild(0).GetComponent<Animation>().Play();
            }
        }
        isAnimationPlaying = false;
    }

    /// <summary>
    /// After 0.2 seconds, sets the time of the state named "Take 001" to 0.1 seconds and stops the
    /// animation. The flag is cleared only when the child has an Animation component. Looking up a
    /// state name the component lacks returns null, and setting its time then throws.
    /// </summary>
    IEnumerator pauseAnimationIfExist(Collider other)
    {
        yield return new WaitForSeconds(.2f);
        if (other.transform.GetChild(0).GetComponent<Animation>() != null)
        {
            other.transform.GetChild(0).GetComponent<Animation>().GetComponent<Animation>()["Take 001"].time = .1f;
            other.transform.GetChild(0).GetComponent<Animation>().Stop();
            isAnimationPlaying = false;
        }
    }

    /// <summary>
    /// Like entry, defers the exit work by name to the end of the frame through
    /// coroutineOnTriggerExit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {        
		StartCoroutine("coroutineOnTriggerExit", other);       
    }

	IEnumerator coroutineOnTriggerExit(Collider other)
	{
		yield return new WaitForEndOfFrame();
		// Uses the same first-child rule as entry, so the model that gets the exit state is the
		// one that got the entry state.
		Transform child = other.transform.GetChild(0);
		CharacterRotate chRotSc = child.GetComponent<CharacterRotate>();        
		// Reverses the entry state: not staying, zoom-out on, rotation off.
		chRotSc.isStay = false;                           
		chRotSc.zoomOut = true;     
		chRotSc.isRotate = false;
		FuncOntriggerExit(other.gameObject);
	}

    /// <summary>
    /// Finishes an exit. It hides the buy button, records the leaving model for Update, fixes the
    /// model's facing, cancels the pending replay check and arms zoom-out.
    /// </summary>
    void FuncOntriggerExit(GameObject other)
    {      
        // SendMessage calls a method named hideBuyButton on every component of the
        // StartMenuController object that has one.
        charControllerScript.SendMessage("hideBuyButton");         
        // Recorded so Update can watch this model's local z and clear zoomOut once it passes the
        // threshold.
        exitObj = other.transform.GetChild(0).gameObject;
        // Sets the child's world rotation to 160 degrees about the vertical axis, so each model
        // leaves the zone facing the same way, whatever rotation it had.
        other.transform.GetChild(0).rotation = Quaternion.Euler(0, 160, 0);
        // Stops the pending replay check by its saved handle and clears the flag, so the next stay
        // starts a fresh four-second wait. coroutine is assigned only in OnTriggerStay.
        StopCoroutine(coroutine);
        isAnimationPlaying = false;
        zoomOut = true;            
    }

    /// <summary>
    /// Forwards changeTheColorTexture to the current character object. It does nothing before any
    /// character has entered, because currentCharacterObj is null until startProcessing sets it.
    /// </summary>
    void changeSprite()
    {
        if(currentCharacterObj!= null)
        currentCharacterObj.GetComponent<EnableDisableCreature>().SendMessage("changeTheColorTexture");
    }
    /// <summary>
    /// Hides the whole entered object, which is the parent of the previewed model. It assumes a
    /// character has already entered, since currentCharacterObj is null before that.
    /// </summary>
    void hideButton()
    {
        currentCharacterObj.SetActive(false);
    }
    /// <summary>
    /// Shows the entered object again. Like hideButton, it needs currentCharacterObj to have been
    /// set by an entry.
    /// </summary>
    void showButton()
    {
        currentCharacterObj.SetActive(true);
    }
    /// <summary>
    /// Maps a model name to the display string it returns. For most entries it also sets
    /// shareCharacterName and sends a heading key to LM. For characters with an ability, it sets
    /// specialPowerText and sends ability keys. Branches are tested top to bottom and the first
    /// match wins, so order matters where one key contains another. For example, "Cowboy" must stay
    /// before "Cow", or cowboys would get the cow branch. Matching is ordinal and case-sensitive,
    /// so "SPIDER" and "Spider", or "WOLVERINE" and "Wolf", reach different branches.
    /// </summary>
    string getCharacterName(string name)
    {
        // Returned when no branch matches. In that case no message is sent, and both shared fields
        // keep the previous character's values.
        string str = "None";
        if (name.Contains("Penguin"))
        {
            str = "Penguin";
			shareCharacterName = "penguin";
			// Heading keys use the form "Character." plus a name. LM receives the key, not the
			// English text, through ChangeTextForCharacterHeading.
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Penguin");
        }
		else if (name.Contains("Fred"))
        {
            // Some branches, like this one, set only the display string. They send no message to
            // LM and leave shareCharacterName and the heading at the previous character's values.
            str = "Adam";
        }
		else if (name.Contains("Adult seal"))
        {
            str = "Adult Seal";
			shareCharacterName = "adult_seal";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.AdultSeal");
        }
		else if (name.Contains("Ermine"))
        {
            str = "Arctic Ermine";
			shareCharacterName = "arctic_ermine";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.ArcticErmine");
        }
		else if (name.Contains("Arctic Hare"))
        {
            str = "Arctic Hare";
			shareCharacterName = "arctic_hare";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.ArcticHare");
        }
		else if (name.Equals("Baby"))
        {
            // An exact comparison, not Contains. A name such as "Baby 2" matches neither this
            // branch nor the "Baby Seal" branch.
            str = "Baby";
			shareCharacterName = "baby";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Baby");
		}
		else if (name.Equals("Baby Seal"))
        {
            str = "Baby Seal";
			shareCharacterName = "baby_seal";
			// The English ability text is kept for showBuyButton. The localized ability line is
			// requested separately through the key sent below.
			specialPowerText="Special Ability - Swim on water";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.BabySeal");
			// The array is passed as SendMessage's single argument, so ChangeSpecialPowerText
			// receives the whole array, one key per ability.
			object[] parms=new object[]{"Ability.SwinOnWater"};
			LM.SendMessage("ChangeSpecialPowerText",parms);

        }
		else if (name.Contains("Boy"))
        {
            str = "Boy";
			shareCharacterName = "boy";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Boy");
        }
		else if (name.Contains("Cariboe"))
        {
            str = "Cariboe";
			shareCharacterName = "cariboe";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Cariboe");
        }
		else if (name.Contains("Cat"))
        {
            str = "Cat";
			shareCharacterName = "cat";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Cat");
        }
		else if (name.Contains("Cowboy"))
        {
            // Tested before the "Cow" branch because "Cowboy" contains "Cow". Swapping the two
            // would give cowboys the cash cow heading.
            str = "Cowboy";				
			// Some identifiers keep capitals or spaces, such as "Cowboy" here and the later
			// multi-word names, unlike the lowercase underscore form used elsewhere. Readers of
			// shareCharacterName get them exactly as written.
			shareCharacterName = "Cowboy";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Cowboy");
        }
		else if (name.Contains("Cow"))
        {
            str = "Cash Cow";
			shareCharacterName = "cow";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.CashCow");
        }
		else if (name.Contains("Crab"))
        {
            str = "Crab";
			shareCharacterName = "crab";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Crab");
        }
		else if (name.Contains("Dall"))
        {
            // Catches names containing "Dall" before the general "Sheep" branch further down.
            str = "Dall Sheep";
			shareCharacterName = "dall_sheep";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.DallSheep");
        }
		else if (name.Contains("Dog"))
        {
            str = "Dog";
			shareCharacterName = "dog";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Dog");
        }
		else if (name.Equals("Duck"))
        {
            // Exact match, so "Duckling" does not fall into this branch even though it starts with
            // "Duck".
            str = "Duck";
			shareCharacterName = "duck";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Duck");
        }
		else if (name.Equals("Duckling"))
        {
            str = "Duckling";
			shareCharacterName = "duckling";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Duckling");
        }
		else if (name.Contains("Bart"))
        {
            str = "Dude";
        }
		else if (name.Contains("Eskimo"))
        {
            str = "Eskimo";
			shareCharacterName = "eskimo";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Eskimo");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("WILMA"))
        {
            str = "Eva";
        }
		else if (name.Contains("catwoman"))
        {
            str = "Female Hero";
        }
		else if (name.Contains("SUPERMAN"))
        {
            str = "Flying Superhero";
        }
		else if (name.Contains("Girl"))
        {
            str = "Girl";
			shareCharacterName = "girl";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Girl");
        }
		else if (name.Contains("Goat"))
        {
            str = "Goat";
			shareCharacterName = "goat";
			specialPowerText="Special Ability - Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Goat");
			object[] parms=new object[]{"Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Grandma"))
        {
            str = "Grandma";
			shareCharacterName = "grandma";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Grandma");
        }
		else if (name.Contains("Grandpa"))
        {
            str = "Grandpa";
			shareCharacterName = "grandpa";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Grandpa");
        }
		else if (name.Contains("HULK"))
        {
            str = "Green George";
        }
		else if (name.Contains("Horse"))
        {
            str = "Horse";
			shareCharacterName = "horse";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Horse");
        }
		else if (name.Contains("Jeremy"))
        {
            str = "Jumping Jeremy";
			// Sends a heading key but leaves shareCharacterName at its previous value.
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.JumpingJeremy");
        }
		else if (name.Contains("Hello Kitty"))
        {
            str = "Kitty the Cat";
        }
		else if (name.Contains("captain_america"))
        {
            str = "Male Hero";
        }
		else if (name.Contains("Moose"))
        {
            str = "Moose";
			shareCharacterName = "moose";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Moose");
        }
		else if (name.Contains("Peacock"))
        {
            str = "Peacock";
			shareCharacterName = "peacock";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Peacock");
        }
		else if (name.Contains("Pig"))
        {
            str = "Pig";
			shareCharacterName = "pig";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Pig");
        }
		else if (name.Contains("Polar Fox"))
        {
            str = "Polar Fox";
			shareCharacterName = "polar_fox";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.PolarFox");
        }
		else if (name.Contains("BETTY"))
        {
            str = "Pretty Betty";
        }
		else if (name.Contains("Reindeer"))
        {
            str = "Reindeer";
			shareCharacterName = "reindeer";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Reindeer");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Robot"))
        {
            str = "Robot";
			shareCharacterName = "robot";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Robot");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Santa"))
        {
            str = "Santa Claus";
			shareCharacterName = "santa_claus";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.SantaClaus");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Scarecrow"))
        {
            str = "Scarecrow";
			shareCharacterName = "scarecrow";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Scarecrow");
        }
		else if (name.Contains("Seagull"))
        {
            str = "Seagull";
			shareCharacterName = "seagull";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Seagull");
        }
		else if (name.Contains("Sheep"))
        {
            str = "Sheep";
			shareCharacterName = "sheep";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Sheep");
        }
		else if (name.Contains("Snoopy"))
        {
            str = "Snoopy Dog";
			// Sets a share identifier but sends no heading key, so the heading still shows the
			// previous character's text.
			shareCharacterName = "snoopy";
        }
		else if (name.Contains("Snow mouse"))
        {
            str = "Snow Mouse";
			shareCharacterName = "snow_mouse";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.SnowMouse");
        }
		else if (name.Contains("Rabbit"))
        {
            // Any name containing "Rabbit" lands here and is shown as the snow variant.
            str = "Snow Rabbit";
			shareCharacterName = "snow_rabbit";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.SnowRabbit");
        }
		else if (name.Contains("MEGAMINDY"))
        {
            str = "Supergirl";
        }
		else if (name.Contains("Batman"))
        {
            str = "Superhero";
        }
		else if (name.Contains("Turkey"))
        {
            str = "Turkey";
			shareCharacterName = "turkey";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Turkey");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Vampire"))
        {
            str = "Vampire";
			shareCharacterName = "vampire";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Vampire");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Walrus"))
        {
            str = "Walrus";
			shareCharacterName = "walrus";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Walrus");
        }
		else if (name.Contains("SPIDER"))
        {
            str = "Web superhero";
        }
		else if (name.Contains("Wolf"))
        {
            str = "White Wolf";
			shareCharacterName = "white_wolf";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.WhiteWolf");
        }
		else if (name.Contains("WOLVERINE"))
        {
            str = "Wolfman";
        }
		else if (name.Contains("Zombie"))
        {
            str = "Zombie";
			shareCharacterName = "zombie";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Zombie");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
        }
		else if (name.Contains("Masai Warrior"))
		{
			str = "Masai Warrior";
			shareCharacterName = "Masai Warrior";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.MasaiWarrior");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Flea"))
		{
			str = "Flea";
			shareCharacterName = "Flea";
			specialPowerText="Special Ability - Two Hits Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Flea");
			object[] parms=new object[]{"Ability.TwoHitsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Big Mama"))
		{
			str = "Big Mama";
			shareCharacterName = "Big Mama";
			specialPowerText="Special Ability - Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.BigMama");
			object[] parms=new object[]{"Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Fatty"))
		{
			str = "Fatty";
			shareCharacterName = "Fatty";
			specialPowerText="Special Ability - Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Fatty");
			object[] parms=new object[]{"Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Drunk"))		
		{
			str = "Drunk";
			shareCharacterName = "Drunk";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Drunk");
		}
		else if (name.Contains("HunchBack"))
		{
			str = "HunchBack";
			shareCharacterName = "HunchBack";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Hunchback");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Biker"))
		{
			str = "Biker";
			shareCharacterName = "Biker";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Biker");
		}
		else if (name.Contains("Wizard"))
		{
			str = "Wizard";
			shareCharacterName = "Wizard";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Wizard");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Soldier"))
		{
			str = "Soldier";
			shareCharacterName = "Soldier";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Soldier");
		}
		else if (name.Contains("Gladiator"))
		{
			str = "Gladiator";
			shareCharacterName = "Gladiator";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Gladiator");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Orc"))
		{
			str = "Orc";
			shareCharacterName = "Orc";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Orc");
		}
		else if (name.Contains("Cyclops"))
		{
			str = "Cyclops";
			shareCharacterName = "Cyclops";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Cyclops");
		}
		else if (name.Contains("Angel"))
		{
			str = "Angel";
			shareCharacterName = "Angel";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Angel");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Coyote"))
		{
			str = "Coyote";
			shareCharacterName = "Coyote";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Coyote");
		}
		else if (name.Contains("Dodo"))
		{
			str = "Dodo";
			shareCharacterName = "Dodo";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Dodo");
		}
		else if (name.Contains("Mantis Shrimp"))
		{
			str = "Mantis Shrimp";
			shareCharacterName = "Mantis Shrimp";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.MantisShrimp");
		}
		else if (name.Contains("Mexican"))
		{
			str = "Mexican";
			shareCharacterName = "Mexican";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Mexican");
		}
		else if (name.Contains("Seahorse"))
		{
			str = "Seahorse";
			shareCharacterName = "Seahorse";
			specialPowerText="Special Ability - Swim on water";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Seahorse");
			object[] parms=new object[]{"Ability.SwinOnWater"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Spider"))
		{
			// Reached only for this exact capitalization. The all-capitals spelling is caught by
			// an earlier branch that sets only the display string.
			str = "Spider";
			shareCharacterName = "Spider";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Spider");
		}
		else if (name.Contains("American Football Player"))
		{
			str = "American Football Player";
			shareCharacterName = "American Football Player";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.AmericanFootballPlayer");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Mouse"))
		{
			str = "Mouse";
			shareCharacterName = "Mouse";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Mouse");
		}
		else if (name.Contains("Ninja"))
		{
			str = "Ninja";
			shareCharacterName = "Ninja";
			// Three abilities. The display text and the key array list them in the same order, and
			// the array carries three keys in one argument.
			specialPowerText="Special Ability - First Hit Free, 10 Hops Free, Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Ninja");
			object[] parms=new object[]{"Ability.FirstHitFree","Ability.TenHopsFree","Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Sumo"))
		{
			str = "Sumo";
			shareCharacterName = "Sumo";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Sumo");
		}
		else if (name.Contains("Astronaut"))
		{
			str = "Astronaut";
			shareCharacterName = "Astronaut";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Astronaut");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Bowler"))
		{
			str = "Bowler";
			shareCharacterName = "Bowler";
			specialPowerText="Special Ability - First Hit Free, 10 Hops Free, Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Bowler");
			object[] parms=new object[]{"Ability.FirstHitFree","Ability.TenHopsFree","Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("T - Rex"))
		{
			str = "T - Rex";
			shareCharacterName = "T - Rex";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Trex");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Fire Dragon"))
		{
			str = "Fire Dragon";
			shareCharacterName = "Fire Dragon";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.FireDragon");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Judoka"))
		{
			str = "Judoka";
			shareCharacterName = "Judoka";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Judoka");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Knight"))
		{
			str = "Knight";
			shareCharacterName = "Knight";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Knight");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Cross Country Skier"))
		{
			str = "Cross Country Skier";
			shareCharacterName = "Cross Country Skier";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.CrossCountrySkier");
		}
		else if (name.Contains("Ghost"))
		{
			str = "Ghost";
			shareCharacterName = "Ghost";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Ghost");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Medicine Man"))
		{
			str = "Medicine Man";
			shareCharacterName = "Medicine Man";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.MedicineMan");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Mole"))
		{
			str = "Mole";
			shareCharacterName = "Mole";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Mole");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Sultan"))
		{
			str = "Sultan";
			shareCharacterName = "Sultan";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Sultan");
		}
		else if (name.Contains("Yeti"))
		{
			str = "Yeti";
			shareCharacterName = "Yeti";
			specialPowerText="Special Ability - Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Yeti");
			object[] parms=new object[]{"Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Alien"))
		{
			str = "Alien";
			shareCharacterName = "Alien";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Alien");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Indian"))
		{
			str = "Indian";
			shareCharacterName = "Indian";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Indian");
		}
		else if (name.Contains("Marilyn Monroe"))
		{
			str = "Marilyn Monroe";
			shareCharacterName = "Marilyn Monroe";
			specialPowerText="Special Ability - First Hit Free, 10 Hops Free, Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.MarilynMonroe");
			object[] parms=new object[]{"Ability.FirstHitFree","Ability.TenHopsFree","Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Pygmy"))
		{
			str = "Pygmy";
			shareCharacterName = "Pygmy";
			specialPowerText="Special Ability - Two Hits Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Pygmy");
			object[] parms=new object[]{"Ability.TwoHitsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Hero"))
		{
			// Any name containing "Hero" that no earlier branch caught ends up here.
			str = "Hero";
			shareCharacterName = "Hero";
			specialPowerText="Special Ability - Two Hits Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Hero");
			object[] parms=new object[]{"Ability.TwoHitsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Machiavelli"))
		{
			str = "Machiavelli";
			shareCharacterName = "Machiavelli";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Machiavelli");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("African Tribe Warrior"))
		{
			str = "African Tribe Warrior";
			shareCharacterName = "African Tribe Warrior";
			specialPowerText="Special Ability - First Hit Free, 10 Hops Free, Run Through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.AfricanTribeWarrior");
			object[] parms=new object[]{"Ability.FirstHitFree","Ability.TenHopsFree","Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Aboriginal"))
		{
			str = "Aboriginal";
			shareCharacterName = "Aboriginal";
			specialPowerText="Special Ability - First Hit Free, 10 Hops Free, Run Through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Aboriginal");
			object[] parms=new object[]{"Ability.FirstHitFree","Ability.TenHopsFree","Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Viking"))
		{
			str = "Viking";
			shareCharacterName = "Viking";
			specialPowerText="Special Ability - First Hit Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Viking");
			object[] parms=new object[]{"Ability.FirstHitFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Farao"))
		{
			str = "Farao";
			shareCharacterName = "Farao";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Farao");
		}
		else if (name.Contains("Gangster"))
		{
			str = "Gangster";
			shareCharacterName = "Gangster";
			specialPowerText="Special Ability - Run through Obstacle";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Gangster");
			object[] parms=new object[]{"Ability.RunThroughObstacle"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Mummy"))
		{
			str = "Mummy";
			shareCharacterName = "Mummy";
			specialPowerText="Special Ability - 10 Hops Free";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.Mummy");
			object[] parms=new object[]{"Ability.TenHopsFree"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Small_chest"))
		{
			// The chest entries return a coin amount instead of a character name and set no share
			// identifier. They send the no-ability key so LM replaces the ability line.
			// specialPowerText itself keeps its previous value.
			str = "500 Coins";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.£FiveHundredCoins");
			object[] parms=new object[]{"Ability.NoSpecialAbility"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Medium_chest"))
		{
			str = "1000 Coins";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.ThousandCoins");
			object[] parms=new object[]{"Ability.NoSpecialAbility"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}
		else if (name.Contains("Large_chest"))
		{
			str = "2500 Coins";
			LM.SendMessage("ChangeTextForCharacterHeading", "Character.TwentyFiveHundredCoins");
			object[] parms=new object[]{"Ability.NoSpecialAbility"};
			LM.SendMessage("ChangeSpecialPowerText",parms);
		}

        // Returns the matched display string or "None".
        return str;
    }

    /// <summary>
    /// Takes a single Texture and starts takeScreenshot by name, so another script can call this
    /// through SendMessage with one argument.
    /// </summary>
    void takeSnapShot(Texture obj)
    {
        StartCoroutine("takeScreenshot",obj);
    }

    /*Take the screenshot of character*/
    IEnumerator takeScreenshot (Texture texture)
    {
        // Waits until the end of the frame before reading and encoding the texture.
        yield return new WaitForEndOfFrame();
        // The explicit cast throws InvalidCastException when the texture is not a Texture2D.
        Texture2D screenTexture =(Texture2D) texture;
        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The file name is the local time to the second plus .png, stored in the app's persistent
        // data folder. Two shots within the same second get the same name, and the second write
        // replaces the first file.
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(destination, dataToSave);
        // Outside the editor the code assumes an Android player, because it builds Java objects
        // through AndroidJavaClass and AndroidJavaObject.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Crossy Slopes Snow Roads. Download Link- https://play.google.com/apps/testing/com.fentabex.crossyslopessnowyroads");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Short Description");
            // Starts the intent from the activity that hosts the Unity player.
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    } 
}
