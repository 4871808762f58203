/*
 * Shows a meter of preview block slots plus a numeric score label. Blocks fill the slots in index
 * order, with mHeight counting the slots filled so far. The score is kept in mScore and rewritten
 * to the label on every change. The first Update calls Init, which empties every slot and zeroes
 * the score.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Meter : MonoBehaviour
{
	public Meter() {
		// Ten slots by default; the serialized array set in the inspector can replace this.
		mBlocks = new PreviewBlockClass[10];
	}

	public PreviewBlockClass[] mBlocks;

	public exSpriteFont mScoreText;

	private bool initialized;

	private int mHeight;

	private int mScore;
	public virtual void Start()
	{

	}

	public virtual void Init()
	{
		setEmpty();
	}

	public virtual void Update()
	{
		// Init runs on the first Update rather than in Start, so the slots and the label are
		// touched only after every object's Start has run.
		if (!initialized)
		{
			Init();
			initialized = true;
		}
	}

	public virtual void addBlocksWithColor(int num, int color)
	{
		for (int _ = 0; _ < num; _++)
		{
			addBlockWithColor(color);
		}
	}

	public virtual void addScore(int score)
	{
		mScore += score;
		mScoreText.text = (RuntimeServices.op_Addition(string.Empty, mScore));
	}

	public virtual void setScore(int score)
	{
		mScore = score;
		mScoreText.text = (RuntimeServices.op_Addition(string.Empty, mScore));
	}

	public virtual void addBlockWithColor(int c)
	{
		// mHeight is the index of the next free slot, so the count of blocks added since setEmpty
		// must stay below the length of mBlocks.
		mBlocks[mHeight].setColor(c);
		mHeight++;
	}

	public virtual void setEmpty()
	{
		mHeight = 0;
		mScore = 0;
		mScoreText.text = (RuntimeServices.op_Addition(string.Empty, mScore));
		// Color 0 is written to every slot, and the height returns to 0, so isEmpty becomes true
		// again.
		for (int _ = 0; _ < ((System.Array)mBlocks).Length; _++)
		{
			mBlocks[_].setColor(0);
		}
	}

	public virtual bool isEmpty()
	{
		return mHeight == 0;
	}

	public virtual void Main()
	{

	}
}
