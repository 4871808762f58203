/*
 * Destroys its object in Awake when more than one instance exists. On the first Update it calls
 * SetBlockStyleFromPrefs. BlockClass.UpdateToStyleState reads currentStyle from it.
 */
using UnityEngine;

[System.Serializable]
public class BlockStyleManager : MonoBehaviour
{
	public exSprite currentStyle;
	public bool initialized = false;

	public void Awake()
	{
		if (FindObjectsOfType(typeof(BlockStyleManager)).Length > 1)
		{
			Destroy(this.gameObject);
		}
	}

	public void Update()
	{
		if (!initialized)
		{
			initialized = true;
			SetBlockStyleFromPrefs();
		}
	}

	public void SetBlockStyle(int n)
	{
	}

	public void SetBlockStyleFromPrefs()
	{
	}
}
