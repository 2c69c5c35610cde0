using UnityEngine;

public class FBController : MonoBehaviour {

	public static FBController instance;

	public void LoginViaFB () { }

	public bool returnLogedInStatus () { return false; }
}
