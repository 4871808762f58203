/*
 * Holds a private alert manager field and an empty Start.
 */
using UnityEngine;

[System.Serializable]
public class PostGamePuzzleManager : MonoBehaviour
{
	private AlertManager alertManager;

	public virtual void Start(){}
}
