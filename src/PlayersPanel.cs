using UnityEngine;

public class PlayersPanel : MonoBehaviour {

	public void ActivateMedal (int rank, Sprite[] medals) { }

	public void SetProfilePicture (string userId) { }
}
