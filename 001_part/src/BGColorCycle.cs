using UnityEngine;

[System.Serializable]
 public class BGColorCycle : MonoBehaviour
{
	public GameObject tile;
	float cycleTime = 0.33f;
	
	float timer = 0.33f;
	float blackTimer;
	
	public virtual void Awake ()
	{
	}
	
	// Use this for initialization
	public virtual void Start             (){

	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{
		print ("timer: " + timer);
		print ("blackTimer: " + blackTimer);

		if(timer > 0)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				timer = 0;
				// The black gap ends on the next frame that advances time, so black shows for
				// about one frame.
				blackTimer = 0.0005f;
				tile.renderer.material.color = Color.black;
			}
		
		}
		
		// Pop to black for a few loops then return with a new random color
		if(blackTimer > 0)
		{
			blackTimer -= Time.deltaTime;
		
			if(blackTimer <= 0)
			{
				// Colour and black alternate, with each colour held about 0.33 s.
				timer = cycleTime;
				blackTimer = 0;
				
				// Channels are capped at 0.7 so colours stay fairly dark.
				float r = Random.Range(0.0f, 0.7f);
				float g = Random.Range(0.0f, 0.7f);
				float b = Random.Range(0.0f, 0.7f);

				tile.renderer.material.color = new Color(r, g, b);
			}
		}
	}
}
