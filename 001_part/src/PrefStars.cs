/*
 * On start, reads a float preference and passes it to the StarSet component on the same object; if
 * there is no StarSet, it does nothing.
 */
using UnityEngine;

public class PrefStars : MonoBehaviour {

	public string prefNameFloat=string.Empty;
	
	public new void Start (){
		StarSet starset=(StarSet)gameObject.GetComponent(typeof(StarSet));
		if(!starset) return;
		if(prefNameFloat!=string.Empty)
		{
			starset.SetAmount(PlayerPrefs.GetFloat(prefNameFloat));
			Debug.Log ("Setting pref stars to "+PlayerPrefs.GetFloat(prefNameFloat)+" for "+prefNameFloat);
		}
	}
	
	public  new void Main (){}
}
