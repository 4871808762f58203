using UnityEngine;

public class RotatorAdvanced : MonoBehaviour {

	/// <summary>
	/// A value of 0 leaves that axis fixed at 0. Otherwise it is the number of seconds for one full
	/// turn.
	/// </summary>
	public float rotateXCycleSecs=0;
	public float rotateYCycleSecs=0;
	public float rotateZCycleSecs=0;
	public bool syncToClock=true;
	/// <summary>
	/// Free mode steps from the angles it last wrote, since an Euler readback folds X past 90.
	/// </summary>
	private Vector3 currentRotation;
	
	public new void Start (){
		currentRotation=gameObject.transform.localRotation.eulerAngles;
	}
	
	public new void Update (){

		
		
		// do any X rotation calcs
		float rotx=0;
		if(rotateXCycleSecs!=0)
		{
			if(syncToClock)
			{
				// In clock-synced mode the angle comes from Time.time, so all rotators with the
				// same cycle stay in phase. For example, a 4 s cycle at 5 s gives 90 degrees.
				rotx=((360*Mathf.Repeat(Time.time, rotateXCycleSecs)/rotateXCycleSecs));
			}else{
				// Free mode steps from the last angle written, not from the Euler readback.
				rotx=Mathf.Repeat(currentRotation.x + (Time.deltaTime*360/rotateXCycleSecs),360);
			}
		}
		
		// do any Y rotation calcs
		float roty=0;
		if(rotateYCycleSecs!=0)
		{
			if(syncToClock)
			{
				roty=((360*Mathf.Repeat(Time.time, rotateYCycleSecs)/rotateYCycleSecs));
			}else{
				roty=Mathf.Repeat(currentRotation.y + (Time.deltaTime*360/rotateYCycleSecs),360);
			}
		}

        // do any Z rotation calcs
		float rotz=0;
		if(rotateZCycleSecs!=0)
		{
			if(syncToClock)
			{
				rotz=((360*Mathf.Repeat(Time.time, rotateZCycleSecs)/rotateZCycleSecs));
			}else{
				rotz=Mathf.Repeat(currentRotation.z + (Time.deltaTime*360/rotateZCycleSecs),360);
			}
		}
		
		
		// All three axes are rewritten every frame, so any rotation set elsewhere is lost.
		gameObject.transform.localRotation=Quaternion.Euler(rotx,roty,rotz);
		currentRotation=new Vector3(rotx,roty,rotz);
		
		
	}
	
	public  new void Main (){}
}
