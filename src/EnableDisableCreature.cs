/*
 * Swaps a menu character model to a deactivated texture when its character is flagged inactive,
 * and can later put the model's own texture back. Start takes the model from the first child and
 * maps that child's name to a character key. It then fetches the deactivated sprite and the
 * character table from the CharacterController on StartMenuController. A character flagged N gets
 * every renderer under the model set to the sprite's texture. changeTheColorTexture walks the same
 * tree and restores the texture read from the model at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnableDisableCreature : MonoBehaviour
{
	private Dictionary<string, Character> charDict;
	private string charName;
	private string originalCharName;
	private Character tempChar;
	private GameObject internalGameObject;
	private Sprite deactivatedSprite;
	/// <summary>
	/// Read from the first child's own material at Start; restoring puts this single texture on
	/// every renderer in the tree.
	/// </summary>
	private Texture originalTexture;
	// Use this for initialization
	void Start ()
	{
		// The model must be the first child and must have a Renderer, or reading the texture below
		// throws.
		internalGameObject = transform.GetChild (0).gameObject;
		charName = transform.GetChild (0).name;
		originalCharName = getCharacterName (charName);
		originalTexture = internalGameObject.GetComponent<Renderer> ().material.mainTexture;
		// This lookup uses the raw child name, while the table below is keyed by the mapped name.
		deactivatedSprite = GameObject.Find ("StartMenuController").GetComponent<CharacterController> ().returnDeactivatedSprite (charName);
		charDict = GameObject.Find ("StartMenuController").GetComponent<CharacterController> ().characterDict;
		// A name mapped to chest skips the table lookup.
		if (!originalCharName.Contains ("chest")) {
			// The indexer throws KeyNotFoundException when the mapped name is not a key, and that
			// includes the fallback None.
			tempChar = charDict [originalCharName];
			// Y leaves the model as it is, N swaps its textures, and any other flag does nothing.
			if (tempChar.getIsCharacterActive ().Equals ("Y")) {
				
			} else
			if (tempChar.getIsCharacterActive ().Equals ("N")) {
				
				GetAllChilds (internalGameObject);
            }
		}
	}

	/// <summary>
	/// This method is recursive. An object named Cow is textured on itself only, and its children
	/// are never visited. Otherwise, a childless object with a Renderer is textured; then each
	/// child with a Renderer is textured and searched in turn, so deeper levels are reached through
	/// the recursion. Renderer.material gives each renderer its own material instance, so other
	/// objects that share the asset keep their texture.
	/// </summary>
	void GetAllChilds (GameObject transformForSearch)
	{
		if (transformForSearch.name.Equals ("Cow")) {
			transformForSearch.GetComponent<Renderer> ().material.mainTexture = deactivatedSprite.texture;
		} else {
			if (transformForSearch.transform.childCount <= 0 && transformForSearch.GetComponent<Renderer> () != null) {
				transformForSearch.GetComponent<Renderer> ().material.mainTexture = deactivatedSprite.texture;
			}
			foreach (Transform child in transformForSearch.transform) {
				if (child.GetComponent<Renderer> () != null) {
					child.GetComponent<Renderer> ().material.mainTexture = deactivatedSprite.texture;
				}
				GetAllChilds (child.gameObject);
			}
		}
		return;
	}


	/// <summary>
	/// Calling this when nothing was swapped still sets every renderer to the stored texture.
	/// </summary>
	public void changeTheColorTexture ()
	{
		GetAllChildsActivated (internalGameObject);
	}

	/// <summary>
	/// Same walk as GetAllChilds, with the stored original texture in place of the deactivated one.
	/// </summary>
	void GetAllChildsActivated (GameObject transformForSearch)
	{
		if (transformForSearch.name.Equals ("Cow")) {
			transformForSearch.GetComponent<Renderer> ().material.mainTexture = originalTexture;
		} else {
			if (transformForSearch.transform.childCount <= 0 && transformForSearch.GetComponent<Renderer> () != null) {
				transformForSearch.GetComponent<Renderer> ().material.mainTexture = originalTexture;
			}
			foreach (Transform child in transformForSearch.transform) {
				if (child.GetComponent<Renderer> () != null) {
					child.GetComponent<Renderer> ().material.mainTexture = originalTexture;
				}
				GetAllChildsActivated (child.gameObject);
			}
		}
		return;
	}

	/// <summary>
	/// Maps a model object name to the key used in characterDict. The first matching test wins, so
	/// order matters: Duckling is tested before Duck. Contains is case-sensitive, so Cowboy does
	/// not match Boy and catwoman does not match Cat. Baby and Baby Seal must match exactly. A name
	/// that matches nothing returns None.
	/// </summary>
	string getCharacterName (string name)
	{
		string tempText = "None";
		if (name.Contains ("Penguin")) {
			tempText = "Penguin";
		} else if (name.Contains ("Fred")) {
			tempText = "Adam";
		} else if (name.Contains ("Adult seal")) {
			tempText = "Adult Seal";
		} else if (name.Contains ("Ermine")) {
			tempText = "Arctic Ermine";
		} else if (name.Contains ("Arctic Hare")) {
			tempText = "Arctic Hare";
		} else if (name.Equals ("Baby")) {
			tempText = "Baby";
		} else if (name.Equals ("Baby Seal")) {
			tempText = "Baby Seal";
		} else if (name.Contains ("Boy")) {
			tempText = "Boy";
		} else if (name.Contains ("Cariboe")) {
			tempText = "Cariboe";
		} else if (name.Contains ("Cat")) {
			tempText = "Cat";
		} else if (name.Contains ("Cowboy")) {
            tempText = "Cowboy";
        } else if (name.Contains("Cow") && !name.Contains("Cowboy"))
        {
            tempText = "Cash Cow";
        } else if (name.Contains ("Crab")) {
			tempText = "Crab";
		} else if (name.Contains ("Dall")) {
			tempText = "Dall Sheep";
		} else if (name.Contains ("Dog")) {
			tempText = "Dog";
		} else if (name.Contains ("Duckling")) {
			tempText = "Duckling";
		} else if (name.Contains ("Duck")) {
			tempText = "Duck";
		} else if (name.Contains ("Bart")) {
			tempText = "Dude";
		} else if (name.Contains ("Eskimo")) {
			tempText = "Eskimo";
		} else if (name.Contains ("WILMA")) {
			tempText = "Eva";
		} else if (name.Contains ("catwoman")) {
			tempText = "Female Hero";
		} else if (name.Contains ("SUPERMAN")) {
			tempText = "Flying Superhero";
		} else if (name.Contains ("Girl")) {
			tempText = "Girl";
		} else if (name.Contains ("Goat")) {
			tempText = "Goat";
		} else if (name.Contains ("Grandma")) {
			tempText = "Grandma";
		} else if (name.Contains ("Grandpa")) {
			tempText = "Grandpa";
		} else if (name.Contains ("HULK")) {
			tempText = "Green George";
		} else if (name.Contains ("Horse")) {
			tempText = "Horse";
		} else if (name.Contains ("Jeremy")) {
			tempText = "Jumping Jeremy";
		} else if (name.Contains ("Hello Kitty")) {
			tempText = "Kitty the Cat";
		} else if (name.Contains ("captain_america")) {
			tempText = "Male Hero";
		} else if (name.Contains ("Moose")) {
			tempText = "Moose";
		} else if (name.Contains ("Peacock")) {
			tempText = "Peacock";
		} else if (name.Contains ("Pig")) {
			tempText = "Pig";
		} else if (name.Contains ("Polar Fox")) {
			tempText = "Polar Fox";
		} else if (name.Contains ("BETTY")) {
			tempText = "Pretty Betty";
		} else if (name.Contains ("Reindeer")) {
			tempText = "Reindeer";
		} else if (name.Contains ("Robot")) {
			tempText = "Robot";
		} else if (name.Contains ("Santa")) {
			tempText = "Santa Claus";
		} else if (name.Contains ("Scarecrow")) {
			tempText = "Scarecrow";
		} else if (name.Contains ("Seagull")) {
			tempText = "Seagull";
		} else if (name.Contains ("Sheep")) {
			tempText = "Sheep";
		} else if (name.Contains ("Snoopy")) {
			tempText = "Snoopy Dog";
		} else if (name.Contains ("Snow mouse")) {
			tempText = "Snow Mouse";
		} else if (name.Contains ("owl") && !name.Contains ("Bowler")) {
			tempText = "Snow Owl";
		} else if (name.Contains ("Rabbit")) {
			tempText = "Snow Rabbit";
		} else if (name.Contains ("MEGAMINDY")) {
			tempText = "Supergirl";
		} else if (name.Contains ("Batman")) {
			tempText = "Superhero";
		} else if (name.Contains ("Turkey")) {
			tempText = "Turkey";
		} else if (name.Contains ("Turtle")) {
			tempText = "Turtle Troops";
		} else if (name.Contains ("Vampire")) {
			tempText = "Vampire";
		} else if (name.Contains ("Walrus")) {
			tempText = "Walrus";
		} else if (name.Contains ("SPIDER")) {
			tempText = "Web superhero";
		} else if (name.Contains ("Wolf")) {
			tempText = "White Wolf";
		} else if (name.Contains ("WOLVERINE")) {
			tempText = "Wolfman";
		} else if (name.Contains ("Zombie")) {
			tempText = "Zombie";
		} else if (name.Contains ("Masai Warrior")) {
			tempText = "Masai Warrior";
		} else if (name.Contains ("Flea")) {
			tempText = "Flea";
		} else if (name.Contains ("Big Mama")) {
			tempText = "Big Mama";
		} else if (name.Contains ("Fatty")) {
			tempText = "Fatty";
		} else if (name.Contains ("Drunk")) {
			tempText = "Drunk";
		} else if (name.Contains ("HunchBack")) {
			tempText = "HunchBack";
		} else if (name.Contains ("Biker")) {
			tempText = "Biker";
		} else if (name.Contains ("Wizard")) {
			tempText = "Wizard";
		} else if (name.Contains ("Soldier")) {
			tempText = "Soldier";
		} else if (name.Contains ("Gladiator")) {
			tempText = "Gladiator";
		} else if (name.Contains ("Orc")) {
			tempText = "Orc";
		} else if (name.Contains ("Cyclops")) {
			tempText = "Cyclops";
		} else if (name.Contains ("Angel")) {
			tempText = "Angel";
		} else if (name.Contains ("Coyote")) {
			tempText = "Coyote";
		} else if (name.Contains ("Dodo")) {
			tempText = "Dodo";
		} else if (name.Contains ("Mantis Shrimp")) {
			tempText = "Mantis Shrimp";
		} else if (name.Contains ("Mexican")) {
			tempText = "Mexican";
		} else if (name.Contains ("Seahorse")) {
			tempText = "Seahorse";
		} else if (name.Contains ("Spider")) {
			tempText = "Spider";
		} else if (name.Contains ("American Football Player")) {
			tempText = "American Football Player";
		} else if (name.Contains ("Mouse")) {
			tempText = "Mouse";
		} else if (name.Contains ("Ninja")) {
			tempText = "Ninja";
		} else if (name.Contains ("Sumo")) {
			tempText = "Sumo";
		} else if (name.Contains ("Astronaut")) {
			tempText = "Astronaut";
		} else if (name.Contains ("Bowler")) {
			tempText = "Bowler";
		} else if (name.Contains ("T - Rex")) {
			tempText = "T - Rex";
		} else if (name.Contains ("Fire Dragon")) {
			tempText = "Fire Dragon";
		} else if (name.Contains ("Judoka")) {
			tempText = "Judoka";
		} else if (name.Contains ("Knight")) {
			tempText = "Knight";
		} else if (name.Contains ("Cross Country Skier")) {
			tempText = "Cross Country Skier";
		} else if (name.Contains ("Ghost")) {
			tempText = "Ghost";
		} else if (name.Contains ("Medicine Man")) {
			tempText = "Medicine Man";
		} else if (name.Contains ("Mole")) {
			tempText = "Mole";
		} else if (name.Contains ("Sultan")) {
			tempText = "Sultan";
		} else if (name.Contains ("Yeti")) {
			tempText = "Yeti";
		} else if (name.Contains ("Alien")) {
			tempText = "Alien";
		} else if (name.Contains ("Indian")) {
			tempText = "Indian";
		} else if (name.Contains ("Marilyn Monroe")) {
			tempText = "Marilyn Monroe";
		} else if (name.Contains ("Pygmy")) {
			tempText = "Pygmy";
		} else if (name.Contains ("Hero")) {
			tempText = "Hero";
		} else if (name.Contains ("Machiavelli")) {
			tempText = "Machiavelli";
		} else if (name.Contains ("African Tribe Warrior")) {
			tempText = "African Tribe Warrior";
		} else if (name.Contains ("Aboriginal")) {
			tempText = "Aboriginal";
		} else if (name.Contains ("Viking")) {
			tempText = "Viking";
		} else if (name.Contains ("Farao")) {
			tempText = "Farao";
		} else if (name.Contains ("Gangster")) {
			tempText = "Gangster";
		} else if (name.Contains ("Mummy")) {
			tempText = "Mummy";
		} else if (name.Contains ("chest")) {
			tempText = "chest";
		}
		return tempText;
	}
}
