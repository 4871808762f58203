/*
 * Component with empty Start and Update, adding no behavior.
 */
using UnityEngine;

public class PlayMenu : MonoBehaviour 
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
