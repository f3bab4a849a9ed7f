/*
 * Holds only InitialRect, set to 400 by 400 when RaceScreen builds the screen.
 */
using UnityEngine;

public class UIHightDependence : MonoBehaviour {
	public Rect InitialRect;
}
