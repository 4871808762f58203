/*
 * Starts loading levelToLoad in the background on Start, but holds activation until SwitchLevel
 * releases it.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelAsync : MonoBehaviour
{
	public string levelToLoad;
	public AsyncOperation async;
	
	// Use this for initialization
	public void Start () {
		StartLoading();
	}
	
	public void StartLoading()
	{
		async = Application.LoadLevelAsync(levelToLoad);
		// Loading keeps progressing while this is false.
		async.allowSceneActivation = false;
	}
	
	public void SwitchLevel()
	{
		Debug.Log("switch level");
		async.allowSceneActivation = true;
	}
	
	
}
