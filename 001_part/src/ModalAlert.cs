/*
 * Shows a modal alert that drops in from above and can run a rank-up sequence: the old rank slides
 * left and fades, then the next rank appears enlarged and shrinks to normal size. SetRank prepares
 * both rank displays and arms the animation that Update then drives frame by frame. OnOKButton can
 * forward a stored message name to a target object before destroying the alert.
 */
using UnityEngine;

public class ModalAlert : MonoBehaviour 
{
	public TextMesh header;
	public TextMesh body;
	/// <summary>
	/// Object that receives myMessage through SendMessage when OK is pressed; SetMessage sets both
	/// together.
	/// </summary>
	public GameObject messageTarget = null;
	public string myMessage = string.Empty;
	bool animating = false;
	public GameObject newRankObject;
	public RankImageOrTextCurrent newRankText;
	public RankImageOrTextCurrent newRankImage;
	public GameObject oldRankObject;
	public RankImageOrTextCurrent oldRankText;
	public RankImageOrTextCurrent oldRankImage;
	public SpriteRenderer oldRankImageMesh;
	public TextMesh oldRankTextMeshA;
	public TextMesh oldRankTextMeshB;
	
	/// <summary>
	/// Phase timers for Update: a 0.2 s pause, then 1 s of old-rank slide and fade, then the
	/// new-rank scale-down.
	/// </summary>
	float animIntroTimer = 0.2f;
	float oldAnimTimer = 1.0f;
	bool startedNewAnim = true;
	float newAnimTimer = 1.0f;
	
	public virtual void Start()
	{
		float animTime = 0.5f;
		// MoveFrom starts the alert 200 units higher and moves it to its placed position over 0.5
		// s.
		iTween.MoveFrom (gameObject, new Vector3(transform.position.x, transform.position.y + 200, transform.position.z), animTime);
		new MessagePlaySound("sfx_menuAlert");
	}
	
	public virtual void SetHeader( string s )
	{
		header.text = s;
	}
	
	public virtual void SetBody( string s )
	{
		body.text = s;
	}
	
	public virtual void SetMessage( string s, GameObject g )
	{
		myMessage = s;
		messageTarget = g;
	}
	
	public virtual void OnOKButton()
	{
		// An empty message name skips forwarding, so the alert just closes.
		if (myMessage != string.Empty)
			messageTarget.SendMessage(myMessage);
		
		Destroy(gameObject);
	}
	
	public virtual void SetRank(int rank)
	{
		// Both rank objects are reparented under the alert at local (0, 0, -1). The old one shows
		// the given rank, and the new one, hidden until its turn, shows rank + 1.
		newRankObject.transform.parent = this.transform;
		newRankObject.transform.localPosition = new Vector3(0, 0,-1);
		newRankObject.SetActive(false);
        newRankImage.ForceRank(rank + 1);
        newRankText.ForceRank(rank + 1);
		
		oldRankObject.transform.parent = this.transform;
		oldRankObject.transform.localPosition = new Vector3(0, 0, -1);
		oldRankObject.SetActive(true);
        oldRankImage.ForceRank(rank);
        oldRankText.ForceRank(rank);
		
		animating = true;
		
		
		if (rank == 15) //GM awarded
			new MessagePlaySound("sfx_menuAlertGrandmaster");
		else
			new MessagePlaySound("sfx_menuAlertRank");
	}
	
	public virtual void DoSpeedClassAlert()
	{
		new MessagePlaySound("sfx_menuAlertRank");
	}
	
	public virtual void Update()
	{
		if (!animating)
			return;
		
		
		if (animIntroTimer > 0)
			animIntroTimer -= Time.deltaTime;
		
		else if (oldAnimTimer > 0)
		{
			oldAnimTimer -= Time.deltaTime;
			
			float px = oldRankObject.transform.localPosition.x - (200 * Time.deltaTime);
			Vector3 p = oldRankObject.transform.localPosition;
			p.x = px;
			oldRankObject.transform.localPosition = p;
			
			// Alpha is the remaining time minus 0.2, so it starts near 0.8 and reaches 0 with 0.2
			// s left; at 0.5 s remaining, alpha is 0.3.
			float fade = oldAnimTimer - 0.2f;
			Color c = oldRankImageMesh.material.color;
			c.a = fade;
			oldRankImageMesh.material.color = c;
			
			fade = oldAnimTimer - 0.2f;
			Color c1 = oldRankTextMeshA.color;
			c1.a = fade;
			oldRankTextMeshA.color = c1;
			
			fade = oldAnimTimer - 0.2f;
			Color c2 = oldRankTextMeshB.color;
			c2.a = fade;
			oldRankTextMeshB.color = c2;
			
		}
		
		else if (newAnimTimer > 0)
		{
			// On the first frame of this phase the visible object swaps from old rank to new, and
			// the new one is set to 1.2 scale in x and y.
			if (startedNewAnim)
			{
				oldRankObject.gameObject.SetActive(false);
				newRankObject.gameObject.SetActive(true);

				float scaleSet = 1.2f;
				Vector3 s = newRankObject.transform.localScale;
				s.x = scaleSet;
				s.y = scaleSet;
				newRankObject.transform.localScale = s;
				
			}
			startedNewAnim = false;

			if (newRankObject.transform.localScale.x > 1)
			{
				// Shrinks x and y by 0.9 per second, so 1.2 reaches 1 in about 0.22 s; any
				// overshoot below 1 is clamped back to exactly 1.
				float scale = newRankObject.transform.localScale.x - (0.9f * Time.deltaTime);
				Vector3 s = newRankObject.transform.localScale;
				s.x = scale;
				newRankObject.transform.localScale = s;
				scale = newRankObject.transform.localScale.y - (0.9f * Time.deltaTime);
				s.y = scale;
				newRankObject.transform.localScale = s;
				
				if (newRankObject.transform.localScale.x < 1)
				{
					int scaleSet = 1;
					Vector3 s1 = newRankObject.transform.localScale;
					s1.x = scaleSet;
					newRankObject.transform.localScale = s1;
					scaleSet = 1;
					Vector3 s2 = newRankObject.transform.localScale;
					s2.y = scaleSet;
					newRankObject.transform.localScale = s2;
				}
			}
		}
		
	}
}
