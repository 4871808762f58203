/*
 * Plays a countdown one graphic per phase. Each phase fades the previous graphic out, shows the
 * next one with a sound, then grows and fades a matching pop graphic over it. StartAnim begins the
 * first short intro, Update drives every later phase from timers, and the object destroys itself 5
 * s after the last phase.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CountdownAnim : MonoBehaviour{
	public List<SpriteRenderer> mainGraphics = new List<SpriteRenderer>();
	public List<SpriteRenderer> popGraphics = new List<SpriteRenderer>();
	private SpriteRenderer mainGraphic;
	private SpriteRenderer popGraphic;
	private float introTimer = 0.5f;
	private bool doingIntro;
	private float outroTimer = 1.0f;
	private float timer;
	private float popTimer;
	private float duration = 0.7f;
	private float popDuration = 0.3f;
	private float popDelay;
	[System.NonSerialized]
	public static float popAnimLength = 0.08f;
	private float interval = 0.3f;
	private float startScale = 1.0f;
	private float endScale = 1.3f;
	private float scale = 1.0f;
	private bool animating;
	private bool isFinished;
	private int phase = -1;
	
	public virtual void Start () {

	}

	/// <summary>
	/// With interval 0.3 the first intro lasts 0.15 s; later intros last the full 0.3 s.
	/// </summary>
	public virtual void StartAnim () {
		introTimer = interval*0.5f; //total hold time is twice the intro timer val
		doingIntro = true;
	}
	
	public virtual bool AnimFinished () { //used to tell anim director when I'm finished
		return isFinished;
	}

	/// <summary>
	/// Phase starts at -1, so the first call shows index 0. Both lists need an entry at each phase
	/// index. isFinished turns true as soon as the last phase begins, before its pop plays.
	/// </summary>
	public virtual void NextPhase () {
		phase++;
		//Play the sound for the phase before we start animating it - make way for late music trigger
		if(phase >= mainGraphics.Count-1){
			isFinished = true;
			// Only constructs the sound message with its name; the object is not kept here.
			new MessagePlaySound("sfx_gameStartToneFinal");
		}else new MessagePlaySound("sfx_gameStartToneMain");
		if(mainGraphic != null) mainGraphic.gameObject.SetActive(false);
		if(popGraphic != null) popGraphic.gameObject.SetActive(false);
		mainGraphic = mainGraphics[phase];
		popGraphic = popGraphics[phase];
		mainGraphic.gameObject.SetActive(true);
		animating = true;
		timer = 0;
		popTimer = 0;
	}

	public virtual void Update () {
		if(doingIntro){
			if(introTimer > 0){
				introTimer -= Time.deltaTime;
				if(mainGraphic != null){
					// The shown graphic fades from alpha introTimer/interval toward 0; during the
					// first intro no graphic is shown yet.
					float thisAlpha = introTimer/interval;
					mainGraphic.color = new Color(1.0f,1.0f,1.0f,thisAlpha);
				}
			}else{
				doingIntro = false;
				NextPhase();
			}
		}else if(animating){
			timer += Time.deltaTime;
			if(timer >= duration){
				if(phase >= (mainGraphics.Count-1)){
					animating = false;
					doingIntro = false;
					Destroy(gameObject,5.0f);
				}else{
					Debug.Log ("deleting gameObjects");
					popGraphic.gameObject.SetActive(false);
					doingIntro = true;
					introTimer = interval;
				}
			}else if(timer >= popDelay){
				popTimer += Time.deltaTime;
				popGraphic.gameObject.SetActive(true);
				float p = popTimer/popDuration;
				scale = startScale + p*(endScale-startScale);
				Vector3 popScale = popGraphic.gameObject.transform.localScale;
				popScale.x = popScale.y = scale;
				popGraphic.gameObject.transform.localScale = popScale;
				popGraphic.color = new Color(1.0f,1.0f,1.0f,0.7f-p);
				mainGraphic.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
		}
	}
}
