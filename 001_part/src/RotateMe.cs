/*
 * Each frame, turns the object about its right axis by xAmt, without scaling by elapsed time.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {

	public float xAmt;
	public float yAmt;
	public float zAmt;
	
	public new void Start (){
		
	}
	
	public new void Update (){
		
		transform.RotateAroundLocal(transform.right, xAmt);
		
	}
	
	public  new void Main (){}
}
