/*
 * Holds one exSprite reference for each block appearance: selected, single, empty, fused, massive
 * and supermassive.
 */
using UnityEngine;

[System.Serializable]
public class BlockStyle : MonoBehaviour
{
	public exSprite bSelected;
	public exSprite bSingle;
	public exSprite bEmpty;
	public exSprite bFused;
	public exSprite bMassive;
	public exSprite bSupermassive;

	public void Start()
	{
	}
}
