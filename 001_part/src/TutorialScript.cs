/*
 * Holds inspector-set data for one tutorial step: colors, texts, messages, display switches and
 * score thresholds. Awake fixes blockSendLimit to the length of previewColors, so
 * GetBlockSendLimit returns that count, and later changes to the array do not affect it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TutorialScript : MonoBehaviour
{
	public int[] fallenColors = new int[10];

	public int[] previewColors = new int[10];

	public string[] introText = new string[3];

	public string onScreenText;

	public int onScreenTextY = 400;

	public string startText = string.Empty;

	private int blockSendLimit;

	public string startMessage = string.Empty;

	public string failMessage = "Try again.";

	public string succeedMessage = "Success!";

	public bool showPreviewIdentifier;

	public bool showPreviews = true;

	public bool showStats;

	public bool showTimer;

	public bool showGraphicAlerts;

	public GameObject extraGraphics;

	public int minScore;

	public int min4x;

	public int min5x;

	public int minAC;

	public int minM;

	public int minSM;

	public int maxBlocksLeft = 100;

	public virtual void Awake()
	{
		// With the default array of 10 preview colors, the limit is 10.
		blockSendLimit = Extensions.get_length(previewColors);
	}

	public virtual int GetBlockSendLimit()
	{
		return blockSendLimit;
	}
}
