/*
 * Lets a row delete itself at once and resize its scroll view.
 */
using UnityEngine;

public class ScrollItem : MonoBehaviour {

	public DynamicScrollView dynamicScrollView;

	void OnEnable () {
	}

	public void OnRemoveMe()
	{
		DestroyImmediate (gameObject);
		dynamicScrollView.SetContentHeight ();
	}
}
