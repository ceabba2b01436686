/*
 * Holds level root objects assigned in the inspector.
 */
using UnityEngine;

public class LevelSelectionServerBehaviour : MonoBehaviour
{
	public GameObject[] levelRoots;
}
