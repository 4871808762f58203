using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GoogleManagerJS : MonoBehaviour
{
	public virtual void Start ()
	{
    }

	public virtual void Update ()
	{
	
	}
	
	public virtual void ManageShowLeaderboards ()
	{
		// Sends an empty method name; no receiver handles this as written.
		this.gameObject.SendMessage(string.Empty);
	}
}
