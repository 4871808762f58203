using UnityEngine;

[System.Serializable]
public class AIPlayer : MonoBehaviour
{

	/// <summary>
	/// Empty behaviour; it only marks an object by its type.
	/// </summary>
	public AIPlayer() {}

	// Use this for initialization
	public virtual void Start             ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{
		
	}
}
