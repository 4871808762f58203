/*
 * Holds only empty Start and Update callbacks, adding no behaviour.
 */
using UnityEngine;

public class ProgressIntroManager : MonoBehaviour {

	public new void Start (){
		
	}
	
	public new void Update (){
		
	}
	
	public  new void Main (){}
}
