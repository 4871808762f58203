/*
 * Shows combo, all-clear and massive alerts as sprites with an optional text subtitle, either one
 * after another or as one stacked group. Callers queue alerts through AddAlertLevel, which also
 * raises a shared size level that stays raised until ClearAlertLevel sets it back to 1. Each
 * queued alert keeps the level it had when it was queued. Each frame, Update runs the sequential
 * or the stacked path according to multiStyle. Both paths scale sprites between minGraphicScale
 * and maxGraphicScale by level, hold them for alertShowTime, fade them over alertFadeTime, then
 * hide them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GraphicGameAlerts : MonoBehaviour
{
	/// <summary>
	/// Read on every Update, so changing it at runtime switches path at once, though alerts already
	/// shown by the other path are left as they are.
	/// </summary>
	public MultiAlertStyle multiStyle = MultiAlertStyle.Sequential;
	public TextMesh subtitle;
	public SpriteRenderer allClearGraphic;
	public SpriteRenderer massiveGraphic;
	public SpriteRenderer superMassiveGraphic;
	public SpriteRenderer combo2XGraphic;
	public SpriteRenderer combo3XGraphic;
	public SpriteRenderer combo4XGraphic;
	public SpriteRenderer combo5XGraphic;
	/// <summary>
	/// Holds only the assigned graphics and is used only to hide them in Start.
	/// </summary>
	private List<SpriteRenderer> allAlertGraphics = new List<SpriteRenderer>();
	/// <summary>
	/// Null whenever no alert is on screen in sequential mode; UpdateSequential uses this to decide
	/// whether to count time or dequeue at once.
	/// </summary>
	private SpriteRenderer currentAlertGraphic;
	private List<SpriteRenderer> stackedAlertGraphics = new List<SpriteRenderer>();
	/// <summary>
	/// Runs in parallel with alertSizeQueue: entry i of one belongs with entry i of the other, so
	/// both lists must be added to and removed from together.
	/// </summary>
	private List<GameAlertType> alertQueue = new List<GameAlertType>();
	private List<int> alertSizeQueue = new List<int>();
	/// <summary>
	/// Seconds since the current alert or group was shown.
	/// </summary>
	private float alertTimer;
	/// <summary>
	/// Ranges from 1 to 4; it only rises between calls to ClearAlertLevel.
	/// </summary>
	private int alertSizeLevel = 1;
	private float alertShowTime = 1;
	/// <summary>
	/// A queued alert may replace the one on screen after this many seconds, instead of waiting for
	/// alertShowTime.
	/// </summary>
	private float alertQuickShowTime = 0.15f;
	private float alertFadeTime = 0.3f;
	private float maxGraphicScale = 1;
	/// <summary>
	/// Level 1 maps to this scale and level 4 maps to maxGraphicScale.
	/// </summary>
	private float minGraphicScale = 0.5f;
	private int subtitleMargin = 10;
	private int verticalSpacing = 10;
	
	public virtual void Start ()
	{
		if (allClearGraphic != null)
			allAlertGraphics.Add(allClearGraphic);
		if (massiveGraphic != null)
			allAlertGraphics.Add(massiveGraphic);
		if (superMassiveGraphic != null)
			allAlertGraphics.Add(superMassiveGraphic);
		if (combo2XGraphic != null)
			allAlertGraphics.Add(combo2XGraphic);
		if (combo3XGraphic != null)
			allAlertGraphics.Add(combo3XGraphic);
		if (combo4XGraphic != null)
			allAlertGraphics.Add(combo4XGraphic);
		if (combo5XGraphic != null)
			allAlertGraphics.Add(combo5XGraphic);
		
		for (int i = 0; i < allAlertGraphics.Count; i++){
			allAlertGraphics[i].gameObject.SetActive(false);
			// The subtitle is hidden inside the loop, so it stays as authored when no graphic is
			// assigned.
			if (subtitle != null)
				subtitle.gameObject.SetActive(false);
		}
	}	
	
	
	public virtual void ClearAlertLevel ()
	{
		alertSizeLevel = 1;
	}
	
	
	/// <summary>
	/// Levels only go up. For example, a Massive then a Combo4X queue sizes 2 and 3, and a later
	/// Combo3X also gets 3. Combo1X and Combo2X keep the current level.
	/// </summary>
	public virtual void AddAlertLevel (GameAlertType whichAlert)
	{
		if (whichAlert == GameAlertType.AllClear){
			if (alertSizeLevel < 3)
				alertSizeLevel = 3;
		} else if (whichAlert == GameAlertType.Massive){
			if (alertSizeLevel < 2)
				alertSizeLevel = 2;
		} else if (whichAlert == GameAlertType.SuperMassive){
			if (alertSizeLevel < 4)
				alertSizeLevel = 4;
		} else if (whichAlert == GameAlertType.Combo1X){
			// Combo1X and Combo2X construct a MessagePlaySound but change no level.
			new MessagePlaySound("sfx_combo1");
		} else if (whichAlert == GameAlertType.Combo2X){
			new MessagePlaySound("sfx_combo2");
		} else if (whichAlert == GameAlertType.Combo3X){
			if (alertSizeLevel < 2)
				alertSizeLevel = 2;
			new MessagePlaySound("sfx_combo3");
		} else if (whichAlert == GameAlertType.Combo4X){
			if (alertSizeLevel < 3)
				alertSizeLevel = 3;
			new MessagePlaySound("sfx_combo4");
		} else if (whichAlert == GameAlertType.Combo5X){
			if (alertSizeLevel < 4)
				alertSizeLevel = 4;
			new MessagePlaySound("sfx_combo5");
		}
		
		// The level is recorded after this alert has raised it, so the alert is drawn at its own
		// level or higher.
		alertQueue.Add(whichAlert);
		alertSizeQueue.Add(alertSizeLevel);
	}
	
	
	public virtual void Update ()
	{
		if (multiStyle == MultiAlertStyle.Sequential){
			UpdateSequential();
		} else {
			UpdateStacked();
		}
	}
	
	public virtual void UpdateStacked ()
	{
		int i = 0;
		
		// Whatever is queued is shown as one group as soon as this runs, so alerts added between
		// two frames appear together and reset the timer.
		if (alertQueue.Count > 0){
			ShowNewAlertsStacked();
		} else if (stackedAlertGraphics.Count > 0){
			alertTimer += Time.deltaTime;
			if (alertTimer >= alertShowTime){
				if (alertTimer >= alertShowTime + alertFadeTime){
					for (i = 0; i < stackedAlertGraphics.Count; i++){
						stackedAlertGraphics[i].gameObject.SetActive(false);
					}
					stackedAlertGraphics.Clear();
					alertTimer = 0;
					if (subtitle != null)
						subtitle.gameObject.SetActive(false);
				} else if (alertTimer > alertShowTime){
					// With the default times, a timer of 1.15 gives an alpha of 1 - 0.15/0.3 =
					// 0.5.
					float colorAlpha = 1 - (alertTimer - alertShowTime)/alertFadeTime;
					if (subtitle != null)
						subtitle.color = new Color(1, 1, 1, colorAlpha);
					for (i = 0; i < stackedAlertGraphics.Count; i++){
						stackedAlertGraphics[i].color = new Color(1, 1, 1, colorAlpha);
					}
				}
			}
		}
	}
	
	public virtual void UpdateSequential ()
	{
		bool showNextAlert = false;
		
		if (currentAlertGraphic != null){
			alertTimer += Time.deltaTime;
			// A waiting alert cuts the current one short once alertQuickShowTime has passed, even
			// partway through its fade.
			if (alertTimer >= alertQuickShowTime && alertQueue.Count > 0){
				showNextAlert = true;
			} else if (alertTimer >= alertShowTime){
				if (alertTimer >= alertShowTime + alertFadeTime){
		          	currentAlertGraphic.gameObject.SetActive(false);
					if (subtitle != null)
						subtitle.gameObject.SetActive(false);
		         	currentAlertGraphic = null;
					alertTimer = 0;
				} else if (alertTimer > alertShowTime){
					float colorAlpha = 1 - (alertTimer - alertShowTime)/alertFadeTime;
		         	currentAlertGraphic.color = new Color(1, 1, 1, colorAlpha);
					if (subtitle != null)
						subtitle.color = new Color(1, 1, 1, colorAlpha);
		       	}
			}
		} else if (alertQueue.Count > 0){
			showNextAlert = true;
		}
		
		if (showNextAlert){
			// The front entries of both queues are removed together to keep them paired. If that
			// alert has no graphic, nothing is shown and the next one is taken on the following
			// frame.
			ShowAlertSequential(alertQueue[0], alertSizeQueue[0]);
			alertQueue.RemoveAt(0);
			alertSizeQueue.RemoveAt(0);
		}
	}
	
	private void ShowNewAlertsStacked ()
	{
		int i = 0;
		
		for (i = 0; i < stackedAlertGraphics.Count; i++){
			stackedAlertGraphics[i].gameObject.SetActive(false);
		}
		stackedAlertGraphics.Clear();
		if (subtitle != null)
			subtitle.gameObject.SetActive(false);
		
		// The whole group is drawn at the largest level among the queued alerts.
		int maxSizeLevel = 1;
		int numAlerts = alertQueue.Count;
		// When several alerts carry text, only the last one's text is kept, and it is shown only
		// when the group ends up with one graphic.
		string subtitleText = string.Empty;
		
		for (i = 0; i < alertQueue.Count; i++){
			object graphic = null;
			
			if (alertSizeQueue[i] > maxSizeLevel)
				maxSizeLevel = alertSizeQueue[i];
			
			GameAlertType whichAlert = alertQueue[i];
			if (whichAlert == GameAlertType.AllClear){
				graphic = allClearGraphic;
				subtitleText = "ALL CLEAR";
				new MessagePlaySound("sfx_AC");
			} else if (whichAlert == GameAlertType.Massive){
				graphic = massiveGraphic;
				subtitleText = "MASSIVE";
				new MessagePlaySound("sfx_M");
			} else if (whichAlert == GameAlertType.SuperMassive){
				graphic = superMassiveGraphic;
				subtitleText = "SUPER MASSIVE";
				new MessagePlaySound("sfx_SM");
			} else if (whichAlert == GameAlertType.Combo1X){
			} else if (whichAlert == GameAlertType.Combo2X){
				// A 2X or 3X combo gets a graphic only when it is the only queued alert; the 4X
				// and 5X combos always get one.
				if (numAlerts <= 1){
					graphic = combo2XGraphic;
					subtitleText = "2X COMBO";
				}
			} else if (whichAlert == GameAlertType.Combo3X){
				if (numAlerts <= 1){
					graphic = combo3XGraphic;
					subtitleText = "3X COMBO";
				}
			} else if (whichAlert == GameAlertType.Combo4X){
				graphic = combo4XGraphic;
				subtitleText = "4X COMBO";
			} else if (whichAlert == GameAlertType.Combo5X){
				graphic = combo5XGraphic;
				subtitleText = "5X COMBO";
			}
			
			// graphic is typed as object, so this runtime comparison is used to skip alerts with
			// no graphic and graphics that were never assigned.
			if (!RuntimeServices.EqualityOperator(graphic, null))
				stackedAlertGraphics.Add(graphic as SpriteRenderer);
		}
		
		// Maps levels 1 to 4 linearly onto the scale range. With the defaults, level 2 gives 0.5 +
		// (1/3)(0.5) ≈ 0.667 and level 4 gives 1.
		float baseScale = minGraphicScale + (maxSizeLevel - 1)/(4f - 1)*(maxGraphicScale - minGraphicScale);
		
		int subtitlePosition = 0;
		int graphicPosition = 0;
		// Each graphic is placed with its top at subtitlePosition, which then moves down by the
		// graphic's height plus verticalSpacing. graphicPosition adds half of each height, plus
		// half the spacing between graphics, to give the offset that centres the group.
		for (i = 0; i < stackedAlertGraphics.Count; i++){
			stackedAlertGraphics[i].color = new Color(1, 1, 1, 1);
			stackedAlertGraphics[i].gameObject.SetActive(true);
			float tempFloat = 0;
			tempFloat = baseScale;
			Vector3 tempVec = stackedAlertGraphics[i].transform.localScale;
			tempVec.x = tempFloat;
			stackedAlertGraphics[i].transform.localScale = tempVec;
			tempFloat = baseScale;
			tempVec = stackedAlertGraphics[i].transform.localScale;
			tempVec.y = tempFloat;
			stackedAlertGraphics[i].transform.localScale = tempVec;
			
			Bounds localBounds = new Bounds();
			Renderer gRenderer = stackedAlertGraphics[i].GetComponent(typeof(Renderer)) as Renderer;
			if (gRenderer != null){
				localBounds = gRenderer.bounds;
				// Heights come from the renderer bounds after rescaling and are truncated to ints
				// when accumulated.
				tempFloat = subtitlePosition - localBounds.size.y/2;
				tempVec = stackedAlertGraphics[i].transform.localPosition;
				tempVec.y = tempFloat;
				stackedAlertGraphics[i].transform.localPosition = tempVec;
				graphicPosition = (int)(graphicPosition + localBounds.size.y/2);
				
				subtitlePosition = (int)(subtitlePosition - localBounds.size.y);
				subtitlePosition -= verticalSpacing;
				// For heights 40 and 20, the graphics start at y -20 and -60 and graphicPosition
				// reaches 20 + 10 + 5 = 35. The second loop shifts them to 15 and -25, so the
				// group spans 35 to -35 around the origin.
				if (i > 0)
					graphicPosition += verticalSpacing/2;
			}
		}
		
		for (i = 0; i < stackedAlertGraphics.Count; i++){
			float tempFloat = stackedAlertGraphics[i].transform.localPosition.y + graphicPosition;
			Vector3 tempVec = stackedAlertGraphics[i].transform.localPosition;
			tempVec.y = tempFloat;
			stackedAlertGraphics[i].transform.localPosition = tempVec;
		}
		
		// The subtitle goes subtitleMargin below the bottom of the renderer bounds, and only for a
		// single graphic.
		if (stackedAlertGraphics.Count == 1){
			if (subtitle != null && subtitleText != string.Empty){
				subtitle.text = subtitleText;
				subtitle.gameObject.SetActive(true);
				subtitle.color = new Color(1, 1, 1, 1);
				Bounds localBounds = new Bounds();
				Renderer gRenderer = stackedAlertGraphics[0].GetComponent(typeof(Renderer)) as Renderer;
				if (gRenderer != null){
					localBounds = gRenderer.bounds;
					float temp = localBounds.min.y - subtitleMargin;
					Vector3 tempVec = subtitle.transform.localPosition;
					tempVec.y = temp;
					subtitle.transform.localPosition = tempVec;
				}
			}
		}
		
		// Clearing the queues sends the following frames into the timer and fade branch of
		// UpdateStacked.
		alertTimer = 0;
		alertQueue.Clear();
		alertSizeQueue.Clear();
	}
	
	/// <summary>
	/// Hides whatever is showing first. If the alert type has no graphic (Combo1X or an unassigned
	/// one), it leaves currentAlertGraphic null and does not reset alertTimer.
	/// </summary>
	private void ShowAlertSequential (GameAlertType whichAlert, int whichSize)
	{
		if (currentAlertGraphic != null)
			currentAlertGraphic.gameObject.SetActive(false);
		if (subtitle != null)
			subtitle.gameObject.SetActive(false);
		currentAlertGraphic = null;
		
		string subtitleText = string.Empty;
		SpriteRenderer mySpriteRenderer = null;
		if (whichAlert == GameAlertType.AllClear){
			mySpriteRenderer = allClearGraphic;
			subtitleText = "ALL CLEAR";
			new MessagePlaySound("sfx_AC");
		} else if (whichAlert == GameAlertType.Massive){
			mySpriteRenderer = massiveGraphic;
			subtitleText = "MASSIVE";
			new MessagePlaySound("sfx_M");
		} else if (whichAlert == GameAlertType.SuperMassive){
			mySpriteRenderer = superMassiveGraphic;
			subtitleText = "SUPER MASSIVE";
			new MessagePlaySound("sfx_SM");
		} else if (whichAlert == GameAlertType.Combo1X){
		} else if (whichAlert == GameAlertType.Combo2X){
			mySpriteRenderer = combo2XGraphic;
			subtitleText = "2X COMBO";
		} else if (whichAlert == GameAlertType.Combo3X){
			mySpriteRenderer = combo3XGraphic;
			subtitleText = "3X COMBO";
		} else if (whichAlert == GameAlertType.Combo4X){
			mySpriteRenderer = combo4XGraphic;
			subtitleText = "4X COMBO";
		} else if (whichAlert == GameAlertType.Combo5X){
			mySpriteRenderer = combo5XGraphic;
			subtitleText = "5X COMBO";
		}
			
		if (mySpriteRenderer != null){
			// whichSize is the level stored when the alert was queued. For example, size 3 gives
			// 0.5 + (2/3)(0.5) ≈ 0.833.
			float graphicScale = minGraphicScale + (whichSize - 1)/(4f - 1)*(maxGraphicScale - minGraphicScale);
		
			alertTimer = 0;
			mySpriteRenderer.gameObject.SetActive(true);
			// Alpha is reset to 1 because a previous showing may have left this sprite partly
			// faded.
			mySpriteRenderer.color = new Color(1, 1, 1, 1);
			if (subtitle != null)
				subtitle.color = new Color(1, 1, 1, 1);
			
			float tempFloat = 0;
			tempFloat = graphicScale;
			Vector3 tempVec = mySpriteRenderer.transform.localScale;
			tempVec.x = tempFloat;
			mySpriteRenderer.transform.localScale = tempVec;
			tempFloat = graphicScale;
			tempVec = mySpriteRenderer.transform.localScale;
			tempVec.y = tempFloat;
			mySpriteRenderer.transform.localScale = tempVec;
			
			if (subtitle != null && subtitleText != string.Empty){
				subtitle.text = subtitleText;
				subtitle.gameObject.SetActive(true);
				Bounds localBounds = new Bounds();
				Renderer gRenderer = mySpriteRenderer.GetComponent(typeof(Renderer)) as Renderer;
				if (gRenderer != null){
					localBounds = gRenderer.bounds;
					// Places the subtitle subtitleMargin below the bottom of the sprite's renderer
					// bounds after scaling.
					float temp = localBounds.min.y - subtitleMargin;
					Vector3 tempVec2 = subtitle.transform.localPosition;
					tempVec2.y = temp;
					subtitle.transform.localPosition = tempVec2;
				}
			}
			
			currentAlertGraphic = mySpriteRenderer;
		}
	}
}
