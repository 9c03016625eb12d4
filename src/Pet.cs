/*
 * An empty component that adds no members of its own to MonoBehaviour.
 */
using UnityEngine;

[System.Serializable]
public class Pet : MonoBehaviour {
}
