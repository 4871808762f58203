/*
 * Runs a five-slot queue of upcoming block colors shown on PreviewBlockClass objects, with prev5
 * at the front and prev1 receiving each new color. popColor hands out the front color, shifts the
 * rest along and refills prev1 from shiftNextColor. shiftNextColor draws from a fixed list,
 * returns the dead color once a list or send limit is used up, or otherwise picks at random while
 * limiting repeats and long absences. Each pop lifts the transform by startY, and Update slides it
 * back down to the height recorded in Start.
 */
using UnityEngine;

[System.Serializable]
public class ColorPreview : MonoBehaviour {

	public PreviewBlockClass prev1;
	public PreviewBlockClass prev2;
	public PreviewBlockClass prev3;
	public PreviewBlockClass prev4;
	public PreviewBlockClass prev5;
	public string menuScene = "MenuScene";
	public int nextColor = 3;
	public bool initialized = false;
	public int notC1;
	public int notC2;
	public int notC3;
	public int notC4;
	
	private int homeY = 375;
	public int startY = 450;
	public int moveSpeed = -10;
	private int numColors = 4;
	
	/// <summary>
	/// Index 0 is unused; indexes 1 to 4 count how many draws have passed since each color was last
	/// sent.
	/// </summary>
	int[] sinceColors = new int[4 + 1];
	int sinceColorLimit = 16;
	public UnityScript.Lang.Array colorList = new UnityScript.Lang.Array();
	
	public bool useColorList = false;
	public bool useSendLimit = false;
	public int sendLimit = 15;
	public int sendCount = 0;

	private UnityScript.Lang.Array colorHistory = new UnityScript.Lang.Array();
		
	public virtual void Start () {
		homeY = (int) transform.localPosition.y;	
		
		for (int i = 0; i < (sinceColors.Length); i++) {
			sinceColors[i] = 0;
		}
	}
	
	public virtual void Update () {
		if (initialized == false) {
			InitColors();
		}
		
		// Moves by moveSpeed each frame. With startY 450 and moveSpeed -10, a pop takes 45 frames
		// to return, and the check below snaps any overshoot back to homeY.
		if (transform.localPosition.y > homeY) {
			float yanother = transform.localPosition.y + moveSpeed;
			Vector3 localp = transform.localPosition;
			localp.y = yanother;
			transform.localPosition = localp;
		}
		
		if (transform.localPosition.y < homeY) {
			float yanother = homeY;
			Vector3 localp = transform.localPosition;
			localp.y = yanother;
			transform.localPosition = localp;
		}
	}
	
	public virtual int popColor() {
		int result = prev5.getColor();
		prev5.setColor(prev4.getColor());
		prev4.setColor(prev3.getColor());
		prev3.setColor(prev2.getColor());
		prev2.setColor(prev1.getColor());
		nextColor = shiftNextColor();
		prev1.setColor(nextColor);
		
		// homeY is the height recorded in Start, so this places the preview startY units above its
		// resting height.
		int pz = homeY + startY;
		Vector3 localp = transform.localPosition;
		localp.y = pz;
		transform.localPosition = localp;

		return result;
	}
	
	public virtual int shiftNextColor() {
		// List entries come first. Once a list was given and is empty, the dead color is sent, and
		// the same happens once the send limit is reached; otherwise the color is a random pick.
		if (colorList.Count > 0) {
			nextColor = (int) colorList.Shift();
		} else if (useColorList) {
			nextColor = BlockClass.colorDead;
		} else if ((useSendLimit) && (sendCount >= sendLimit)) {
			nextColor = BlockClass.colorDead;
		} else {
			nextColor = getRandomColor();
			
			// When the last two sends match, the pick is rerolled until it differs, so no color
			// appears three times in a row; the loop can only end if numColors is at least 2.
			if (colorHistory.length > 2) {
				object cant0 = colorHistory[colorHistory.length-2];
				object cant1 = colorHistory[colorHistory.length-1];
				while (object.Equals(cant0, cant1) && object.Equals(cant1, nextColor)) {
					nextColor = getRandomColor();
				}
			}
			
			int forceCandidate = -1;
			int randomSince = 0;
			for (int i = 1; i < (sinceColors.Length); i++) {
				Debug.Log("sincecolor " + i + " is " + sinceColors[i]);
				if (i != nextColor) {
					sinceColors[i]++;
				} else {
					randomSince = sinceColors[i] + 1;
					sinceColors[i] = 0;
				}
			}
			// A counter above 16 means 17 draws in a row without that color, and if several
			// qualify the highest index wins. For example, if sinceColors[2] is 16 and the pick is
			// 3, the counter reaches 17, so color 2 is sent instead and its counter resets.
			for (int i = 1; i < (sinceColors.Length); i++) {
				if (sinceColors[i] > sinceColorLimit) {
					forceCandidate = i;
				}
			} 
			
			if (forceCandidate != -1) {
				Debug.Log("FORCING SEND COLOR");
				// The random pick is not sent after all, so it counts this send as absent.
				if (nextColor < sinceColors.Length) sinceColors[nextColor] = randomSince;
				nextColor = forceCandidate;
				sinceColors[forceCandidate] = 0;
			}
		}

		// These run in every branch, dead sends included, so sendCount and colorHistory grow on
		// each call.
		sendCount++;
		colorHistory.Add(nextColor);
		return nextColor;
	}
	
	public virtual int getRandomColor() {
		// Range's integer upper bound is exclusive, so the result is 1 to numColors, which is 1 to
		// 4 by default.
		return UnityEngine.Random.Range(1,numColors + 1);
	}
	
	public virtual void OnClickUp() {
		Application.LoadLevel(menuScene);
	}
	
	public virtual void OnClickDown() {

	}

	/// <summary>
	/// Switches to list mode and refills all five slots at once, using up the first five entries.
	/// </summary>
	public virtual void setColorList( int[] cl ) {
		colorList = new UnityScript.Lang.Array(cl);
		useColorList = true;
		InitColors();
	}

	/// <summary>
	/// Fills the front slot first, so the earliest drawn color is popped first. Update calls this
	/// on its first frame unless setColorList already has.
	/// </summary>
	public virtual void InitColors() {
		prev5.setColor(shiftNextColor());
		prev4.setColor(shiftNextColor());
		prev3.setColor(shiftNextColor());
		prev2.setColor(shiftNextColor());
		prev1.setColor(shiftNextColor());
		
		initialized = true;
		return;
	}
	
	public virtual void SetNumColors( int n ) {
		numColors = n;
	}

	public virtual void SetColorLimit( int n ) {
		sendLimit = n;
		useSendLimit = true;
	}

	public virtual int colorsLeft() {
		int result;
		if (useColorList) {
			result = colorList.length;
		} else if (useSendLimit) {
			// The five colors already shown in the previews are counted as left. For example,
			// sendLimit 15 with sendCount 5 after InitColors gives 15, and the result is clamped
			// at 0.
			int amt = sendLimit-sendCount+5;
			if (amt < 0) {
				amt = 0;
			}
			result = amt;
		} else {
			result = 100;
		}
		return result;
	}

	public virtual void SetEmpty() {
		prev5.setColor(BlockClass.colorDead);
		prev4.setColor(BlockClass.colorDead);
		prev3.setColor(BlockClass.colorDead);
		prev2.setColor(BlockClass.colorDead);
		prev1.setColor(BlockClass.colorDead);	
	}
}
