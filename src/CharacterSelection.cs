/*
 * Holds scene references to a scroll view and a camera.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
    public GameObject scrollView;

	public Camera mainCamera;
}
