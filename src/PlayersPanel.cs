/*
 * Fills one leaderboard row: a medal for the top ranks, and a 128 by 128 square profile picture
 * fetched from the Graph API and turned into a centred sprite at 100 pixels per unit.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class PlayersPanel : MonoBehaviour {

	public Image profilePicture;

	public Image medal;

	// Ranks count from 0: the first three show their medal, the others none.
	public void ActivateMedal (int rank, Sprite[] medals) {
		// For example, rank 1 with three medals shows medals[1]; rank 3, or any rank not inside a
		// shorter medals array, hides the medal.
		bool hasMedal = rank < 3 && rank < medals.Length;
		medal.gameObject.SetActive (hasMedal);
		if (hasMedal) {
			medal.sprite = medals [rank];
		}
	}

	public void SetProfilePicture (string userId) {
		FB.API ("/" + userId + "/picture?type=square&width=128&height=128", HttpMethod.GET, OnProfilePicture);
	}

	void OnProfilePicture (IGraphResult result) {
		if (result.Error != null || result.Texture == null) {
			return;
		}
		profilePicture.sprite = Sprite.Create (result.Texture, new Rect (0, 0, result.Texture.width, result.Texture.height), new Vector2 (0.5f, 0.5f), 100f);
	}
}
