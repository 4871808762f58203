/*
 * Shows a buy version or an owned version of a panel and leaves it with an OK button. Start shows
 * the owned version only when a BGManager exists and reports that everything is purchased. Start
 * also builds a MessagePlaySound for the alert sound. OKPressed loads the post-interstitial scene
 * through the InterSceneCommunicator, or loads "Menu Main" when none exists.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuNewContent : MonoBehaviour
{

	public MenuNewContent() {
	}

	private InterSceneCommunicator sceneCommunicator;

	private BGManager bgManager;

	private bool reverting;

	public GameObject ownedVersion;

	public GameObject buyVersion;
	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		sceneCommunicator = (InterSceneCommunicator)UnityEngine.Object.FindObjectOfType(typeof(InterSceneCommunicator));
		bgManager = (BGManager)UnityEngine.Object.FindObjectOfType(typeof(BGManager));
		ownedVersion.SetActive(false);
		buyVersion.SetActive(true);
		if ((bool)bgManager && bgManager.GetEverythingPurchased())
		{
			ownedVersion.SetActive(true);
			buyVersion.SetActive(false);
		}
		new MessagePlaySound("sfx_menuAlert");
	}

	public virtual void Update()
	{

	}

	public virtual void OKPressed()
	{
		// The communicator is looked up again at press time rather than relying on the one found
		// in Start.
		sceneCommunicator = (InterSceneCommunicator)UnityEngine.Object.FindObjectOfType(typeof(InterSceneCommunicator));
		if ((UnityEngine.Object)sceneCommunicator != (UnityEngine.Object)null)
		{
			reverting = true;
			sceneCommunicator.LoadPostInterstitialScene();
		}
		else
		{
			Application.LoadLevel("Menu Main");
		}
	}

	public virtual void Main()
	{
	}
}
