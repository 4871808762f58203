/*
 * Shows one page of a set at a time and, when prefName is set, saves and restores the selection
 * through PlayerPrefs.
 */
using UnityEngine;

public class PageSet : MonoBehaviour 
{
	public GameObject[] pages = new GameObject[5];
	public string prefName = string.Empty;
	
	int pSel;
	
	public virtual void Start()
	{
		if (prefName == string.Empty)
			SetPage(0);
		else
			SetPage(PlayerPrefs.GetInt(prefName));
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
		pSel++;
		
		// Wraps past the end; with 5 pages, index 4 goes to 0.
		if (pSel >= pages.Length)
			pSel = 0;
		
		SetPage(pSel);
	}
	
	public virtual void SetPage( int n )
	{
		pSel = n;
		
		// Null slots are skipped, and an index outside the array hides every page.
		for (int a=0; a < pages.Length; a++)
		if (pages[a] != null)
		if (a == n)
			pages[a].SetActive(true);
		else
			pages[a].SetActive(false);
		
		//if we have a pref name, set it
		if (prefName != string.Empty)
			PlayerPrefs.SetInt(prefName, pSel);
	}
}
