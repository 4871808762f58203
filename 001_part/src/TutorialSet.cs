/*
 * Holds an inspector-set array of TutorialScript steps for TutorialManager to index.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TutorialSet : MonoBehaviour
{
	public TutorialScript[] scripts = new TutorialScript[10];

	private int currentScene;

	public virtual void Start()
	{
	}
}
