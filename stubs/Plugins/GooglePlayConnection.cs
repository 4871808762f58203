// Stand-in for the Google Play services connection component: on ConnectToPlaySertivce it reports
// the player as connected to the scripts on its object, by sending PlayerConnectd.
using UnityEngine;

public class GooglePlayConnection : MonoBehaviour
{
	public void ConnectToPlaySertivce()
	{
		Debug.Log("[play services] connecting");
		gameObject.SendMessage("PlayerConnectd");
	}
}
