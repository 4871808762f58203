/*
 * Keeps a queue of pop-up alerts and shows them one at a time as ModalAlert instances. Callers add
 * plain, ranked or speed-class alerts through the Queue methods. FireAlerts takes the oldest
 * entry, builds a modal for it and gives that modal this object and the name FireAlerts, so the
 * next alert appears only when FireAlerts runs again. doingAlerts is true while entries remain and
 * goes back to false once a call finds the queue empty.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public struct AlertData
{
	public string header;
	public string body;
	
	// optional
	public int rank; // use -1 for off
	public bool isSpeedClassAlert;
	
	public AlertData(string _header, string _body)
	{
		header = _header; body = _body;
		rank = -1;
		isSpeedClassAlert = false;
	}
	
	public AlertData(string _header, string _body, int _rank)
	{
		header = _header; body = _body;
		rank = _rank;
		isSpeedClassAlert = false;
	}
}

[System.Serializable]
public class AlertManager : MonoBehaviour
{
	public exSprite bgSprite;
	public int count;
	
	public bool initialized;
	
	// Modal Alert
	public ModalAlert modalAlertPrefab;
	
	public bool doingAlerts;
	
	// Generic Alerts
	public List<AlertData> alerts = new List<AlertData>();

	public virtual void Awake()
	{
		// enforce singleton
		if(FindObjectsOfType(typeof(AlertManager)).Length > 1)
		{
			// An instance that wakes while another AlertManager exists removes its own GameObject.
			Destroy(gameObject);
		}
		
	}

	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{	
		if(!initialized)
			initialized = true;
	}
	
	// ===========
	// = ALERTS =
	// ===========
	public virtual void QueueAlert(string header, string body)
	{
		alerts.Add(new AlertData(header, body));
	}
	
	public virtual void QueueRankAlert(string header, string body, int rank)
	{
		alerts.Add(new AlertData(header, body, rank));
	}
	
	public virtual void QueueSpeedAlert(string header, string body)
	{
		AlertData speedAlert = new AlertData(header, body);
		speedAlert.isSpeedClassAlert = true;
		alerts.Add(speedAlert);
	}
	
	
	public virtual void FireAlerts()
	{
		doingAlerts = true;
		if(alerts.Count == 0) {
			doingAlerts = false;
			return;
		}

		// Entries leave in the order they were queued, oldest first.
		AlertData nextAlertData = (AlertData)alerts[0];
		alerts.RemoveAt(0); // pop off the alert
		
		ModalAlert theModalAlert = null;
		
		theModalAlert = (ModalAlert)((ModalAlert)Object.Instantiate(modalAlertPrefab, new Vector3(0, 0, -5), Quaternion.identity)).GetComponent(typeof(ModalAlert));
		theModalAlert.SetHeader(nextAlertData.header);
		theModalAlert.SetBody(nextAlertData.body);
		
		if(nextAlertData.rank >= 0)
		{
			theModalAlert.SetRank(nextAlertData.rank);
		}
		
		if(nextAlertData.isSpeedClassAlert)
		{
			theModalAlert.DoSpeedClassAlert();
		}
			
		theModalAlert.SetMessage("FireAlerts", gameObject);

	}
}
