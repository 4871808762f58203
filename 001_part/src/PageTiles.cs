/*
 * Shows one tile of a set at a time, with prev and next navigation, optional hiding of the end
 * arrows and a short slide on each change. When the slide ends, the current tile is applied: a
 * locked PrefLock stops it, otherwise the index is saved under prefName and the tile's
 * PrefSetting, if any, is applied. Start can instead jump to the last unlocked tile.
 */
using UnityEngine;

public class PageTiles : MonoBehaviour 
{
	public GameObject[] tiles = new GameObject[5];
	public string prefName = string.Empty;
	public GameObject tileHolder;
	public MenuButton bPrev;
	public MenuButton bNext;
	public MenuButton bApply;
	public bool animateTransition = true;
	public bool wrapAround = true;
	public bool hideArrows = true;
	public bool snapToLast = false;
	
	int tSel;
	
	/// <summary>
	/// Resting local x of the tile holder, stored boxed at Start; each slide first returns the
	/// holder here, so repeated presses do not drift.
	/// </summary>
	object originX;
	
	public virtual void Start()
	{
		if (snapToLast)
			SnapToLastUnlockedPage();
		else if (prefName == string.Empty)
			SetPage(0);
		else
			SetPage(PlayerPrefs.GetInt(prefName));
		
		
		if (tileHolder != null)
			originX = tileHolder.transform.localPosition.x;
	}
	
	public virtual void SetPage0()
	{
		SetPage(0);
	}
	
	public virtual void SetPage1()
	{
		SetPage(1);
	}
	
	public virtual void SetPage2()
	{
		SetPage(2);
	}
	
	public virtual void SetPage3()
	{
		SetPage(3);
	}
	
	public virtual void NextPage()
	{
		tSel++;
		
		if (tSel >= tiles.Length)
			tSel = 0;
		
		SetPage(tSel);
		
		if (animateTransition)
			AnimateFromRight();
	}
	public virtual void PrevPage()
	{
		
		tSel--;
		
		if (tSel < 0)
			tSel = tiles.Length -1;
		
		
		SetPage(tSel);
		
		if (animateTransition)
			AnimateFromLeft();
	}
	
	public virtual void SetPage( int n )
	{
		tSel = n;
		
		for (int a=0; a < tiles.Length; a++)
		if (tiles[a] != null)
		if (a == n)
			tiles[a].SetActive(true);
		else
			tiles[a].SetActive(false);
		
		
		// With hideArrows, the next arrow is hidden on the last tile and the prev arrow on the
		// first.
		if (bNext != null && hideArrows)
		if (tSel == tiles.Length -1)
			bNext.gameObject.SetActive(false);
		else
			bNext.gameObject.SetActive(true);
		
		if (bPrev != null && hideArrows)
		if (tSel == 0)
			bPrev.gameObject.SetActive(false);
		else
			bPrev.gameObject.SetActive(true);
		
	}

	public virtual void SnapToLastUnlockedPage()
	{
		//we cat itarate through all tiles to check if we have a PrefLock
		//and find the last unlocked one, setting to that			

		for ( int i = tiles.Length -1; i >= 0; i--)
		{
			PrefLock p = (PrefLock)tiles[i].GetComponentInChildren(typeof(PrefLock));
			
			if (p != null)
			{
				Debug.Log("pref lock " + i + " with name " + p.prefNameBool + " is set to: " + p.isUnlocked());
				
				if (p.isUnlocked())
				{
					Debug.Log("pref lock " + i + " with name " + p.prefNameBool + " is unlocked");
					
					SetPage(i);
					break;
				}
			}
			
			else
			{
				SetPage(i);
				break;
			}
		}
		
		return;
	}
	
	public virtual void onAnimateDone()
	{
		ApplyTile();
	}
	
	public virtual void ApplyTile()
	{
		Debug.Log("APPLYING TILE");
		PrefLock pl  = (PrefLock)tiles[tSel].GetComponentInChildren(typeof(PrefLock));
		
		// A locked tile stays shown but is neither saved nor applied.
		if (pl != null)
		if (!pl.isUnlocked())
			return;
		
		//if we have a pref name, set it
		if (prefName != string.Empty)
			PlayerPrefs.SetInt(prefName, tSel);
		
		if ((PrefSetting)tiles[tSel].GetComponentInChildren(typeof(PrefSetting)))
		{
			((PrefSetting)tiles[tSel].GetComponentInChildren(typeof(PrefSetting))).ApplySetting();
			
		}
	}
	
	public virtual void AnimateFromRight()
	{
		int amount = 40;
		Vector3 p = tileHolder.transform.localPosition;
		p.x = (float)originX;
		tileHolder.transform.localPosition = p;
		
		// MoveFrom starts the holder 40 units right of rest and slides it back over 0.16 s, then
		// calls onAnimateDone on this object.
		iTween.MoveFrom(tileHolder, iTween.Hash("x", tileHolder.transform.localPosition.x + amount, "time", 0.16f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "onComplete", "onAnimateDone"));	
		
	}
	
	public virtual void AnimateFromLeft()
	{
		int amount = -40;
		Vector3 p = tileHolder.transform.localPosition;
		p.x = (float)originX;
		tileHolder.transform.localPosition = p;
			iTween.MoveFrom(tileHolder, iTween.Hash("x", tileHolder.transform.localPosition.x + amount, "time", 0.16f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "onComplete", "onAnimateDone"));		
	}
}
