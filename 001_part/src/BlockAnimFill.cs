/*
 * One-shot sprite effect. Over 0.5 s it fades the SpriteRenderer alpha from 1.3 down toward 0.3
 * and then destroys its own object. Because start and end scale are equal, x and y scale stay at
 * 1.01.
 */
using UnityEngine;

[System.Serializable]
public class BlockAnimFill : MonoBehaviour
{
	private float timer;
	private float duration = 0.5f;
	private float startScale = 1.01f;
	private float endScale = 1.01f;
	private float scale = 1.01f;
	public static float popAnimLength = 0.08f;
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
			// For example, at timer 0.25 the normalised time is 0.5, which gives alpha 0.8.
			float modTimer = timer / duration;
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
