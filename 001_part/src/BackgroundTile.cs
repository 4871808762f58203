/*
 * Holds a background id and hides its buy icon on Awake until SetBuyIconActive shows it.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundTile : MonoBehaviour
{
	public GameObject buyIcon;
	public string bgID = "";

	public void SetBuyIconActive(bool which)
	{
		buyIcon.SetActive(which);
	}

	public void Awake()
	{
		SetBuyIconActive(false);
	}

	public void Start()
	{

	}

	public void Update()
	{

	}
}
