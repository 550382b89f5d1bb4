/*
 * Holds the UI camera; SceneBuilder assigns it and GameManager.Display finds it.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour
{
	public Camera UICamera;
}
