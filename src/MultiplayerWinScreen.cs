/*
 * A component with no members; FillUpWinScreen writes into the Text beside it.
 */
using UnityEngine;

public class MultiplayerWinScreen : MonoBehaviour {
}
