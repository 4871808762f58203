using UnityEngine;

[System.Serializable]
public class AlertTrigger : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start             ()
	{
		// Entering a scene with this trigger drains any queued alerts; without a manager it does
		// nothing.
		AlertManager am = (AlertManager)FindObjectOfType(typeof(AlertManager));
		if(am)
			am.FireAlerts();
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{
		
	}
}
