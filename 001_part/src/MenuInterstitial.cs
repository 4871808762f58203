/*
 * Previews a background the player has not bought, then moves on to the next scene. Awake skips
 * straight ahead when everything is purchased or when any purchasable background is already owned.
 * Otherwise Start picks a random background that still needs buying and applies it with the
 * interstitial flag. Both buttons leave through RevertBGAndContinue, which asks the
 * InterSceneCommunicator to load the following scene.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuInterstitial : MonoBehaviour
{

	public MenuInterstitial() {
	}

	private InterSceneCommunicator sceneCommunicator;

	private BGManager bgManager;

	private bool reverting;
	public virtual void Awake()
	{
		sceneCommunicator = (InterSceneCommunicator)UnityEngine.Object.FindObjectOfType(typeof(InterSceneCommunicator));
		bgManager = (BGManager)UnityEngine.Object.FindObjectOfType(typeof(BGManager));
		// With no BGManager, Awake stops here, and Start's own check skips the preview as well.
		if (!((UnityEngine.Object)bgManager != (UnityEngine.Object)null))
		{
			return;
		}
		if ((bool)bgManager.GetEverythingPurchased())
		{
			RevertBGAndContinue();
			return;
		}
		// flag becomes true when at least one purchasable background no longer needs buying.
		bool flag = false;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(bgManager.bgPurchaseableIDs);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			BGManager bGManager = bgManager;
			object obj = current;
			if (!(current is string))
			{
				obj = RuntimeServices.Coerce(obj, typeof(string));
			}
			if (!bGManager.GetBGNeedsPurchase((string)obj))
			{
				flag = true;
			}
		}
		if (flag)
		{
			RevertBGAndContinue();
		}
	}

	public virtual void Start()
	{
		// reverting is set only when an InterSceneCommunicator was found. Without one, the preview
		// below still runs even though Awake asked to continue.
		if (reverting)
		{
			return;
		}
		sceneCommunicator =  (InterSceneCommunicator)UnityEngine.Object.FindObjectOfType(typeof(InterSceneCommunicator));
		bgManager = (BGManager)UnityEngine.Object.FindObjectOfType(typeof(BGManager));
		if ((UnityEngine.Object)bgManager != (UnityEngine.Object)null)
		{
			UnityScript.Lang.Array array = new UnityScript.Lang.Array();
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(bgManager.bgPurchaseableIDs);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				BGManager bGManager = bgManager;
				object obj = current;
				if (!(current is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				if (bGManager.GetBGNeedsPurchase((string)obj))
				{
					Debug.Log((RuntimeServices.op_Addition("adding bg candidate ", current)));
					UnityRuntimeServices.Update(enumerator, current);
					array.Add(current);
					UnityRuntimeServices.Update(enumerator, current);
				}
			}
			Debug.Log(RuntimeServices.op_Addition("candidates length ", array.length));
			// With no candidates there is nothing to preview.
			if (array.length == 0)
			{
				return;
			}
			// The integer form of Random.Range excludes its upper bound. With 3 candidates it
			// returns 0, 1 or 2.
			int num = UnityEngine.Random.Range(0, array.length);
			string bgID = array[num] as string;
			Debug.Log(RuntimeServices.op_Addition("setting bg preview ", bgID));
			bgManager.SetBackground(bgID, useInterstitialIndex: true);
		}
	}

	public virtual void Update()
	{

	}

	public virtual void ClosePressed()
	{
		RevertBGAndContinue();
	}

	public virtual void OKPressed()
	{
		RevertBGAndContinue();
	}

	/// <summary>
	/// Loads the post-interstitial scene and marks the instance as reverting. No background is
	/// changed here, and nothing happens without a communicator.
	/// </summary>
	public virtual void RevertBGAndContinue()
	{
		if ((UnityEngine.Object)sceneCommunicator != (UnityEngine.Object)null)
		{
			reverting = true;
			sceneCommunicator.LoadPostInterstitialScene();
		}
	}

	public virtual void Main()
	{
	}
}
