/*
 * Adds nothing to Singletone; lookup and creation work the same.
 */
using UnityEngine;

public class SingletonePrefab<T> : Singletone<T> where T : MonoBehaviour {
}
