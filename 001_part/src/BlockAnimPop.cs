/*
 * Pop effect that BlockClass.AnimExplode spawns. Over 0.15 s it grows x and y scale from 1.0 to
 * 1.14 and fades alpha, then destroys its object.
 */
using UnityEngine;

[System.Serializable]
public class BlockAnimPop : MonoBehaviour
{
	private float timer;
	private float duration = 0.15f;
	private float startScale = 1.0f;
	private float endScale = 1.14f;
	private float scale = 1.0f;
	/// <summary>
	/// BlockClass uses this value as its explosion delay, which is shorter than this effect's own
	/// 0.15 s run.
	/// </summary>
	public static float popAnimLength = 0.04f;
	private bool animating;

	public void Start()
	{
		StartAnim();
	}

	public void StartAnim()
	{
		animating = true;
	}

	public void Update()
	{
		if (!animating) return;
		timer += Time.deltaTime;
		if (timer >= duration)
		{
			animating = false;
			Destroy(gameObject, 0.005f);
		}
		else 
		{
			// The 0.8 exponent front-loads the growth. At half time, modTimer is about 0.57, which
			// gives a scale of about 1.08 and an alpha of about 0.73.
			float modTimer = Mathf.Pow(timer / duration, 0.8f);
			scale = startScale + (modTimer) * (endScale - startScale);
			Vector3 localScale = transform.localScale;
			localScale.x = scale;
			localScale.y = scale;
			transform.localScale = localScale;
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			sr.color = new Color(1, 1, 1, 1.3f - modTimer);
		}
	}
}
