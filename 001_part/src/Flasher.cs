/*
 * Blinks the first SpriteRenderer and TextMesh found on this object or its children by switching
 * their color between opaque white and transparent white, starting visible.
 */
using System;
using UnityEngine;

/// <summary>
/// Flasher.
/// </summary>
[Serializable]
public class Flasher : MonoBehaviour
{
    public float onLength = 0.5f;
    public float offLength = 0.5f;
    float timer = 0.5f;
    bool isOn = true;
    private SpriteRenderer spriteRenderer;
    private TextMesh textMesh;
    private bool animating = true;
    /// <summary>
    /// Both colors are white, so flashing replaces any tint the sprite or text had.
    /// </summary>
    private Color colorOn = new Color (1,1,1, 1);
    private Color colorOff = new Color (1,1,1,0);
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        // Either may be missing; SetOn and SetOff skip any that is null.
        spriteRenderer = (SpriteRenderer) GetComponentInChildren(typeof (SpriteRenderer));
        textMesh = (TextMesh) GetComponentInChildren(typeof (TextMesh));
        SetOn();
        timer = onLength;
    }

    /// <summary>
    /// Sets the on.
    /// </summary>
    public virtual void SetOn()
    {
        if (spriteRenderer)
            spriteRenderer.color = colorOn;
        if (textMesh)
            textMesh.color = colorOn;
        isOn = true;
        // The timer holds the time left in the current phase, and each switch reloads it with the
        // new phase's length.
        timer = onLength;
    }

    /// <summary>
    /// Sets the off.
    /// </summary>
    public virtual void SetOff()
    {
        if (spriteRenderer)
            spriteRenderer.color = colorOff;
        if (textMesh)
            textMesh.color = colorOff;
        isOn = false;
        timer = offLength;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
    {
        if (animating){
            timer -= Time.deltaTime;
            // At most one switch happens per frame; with the defaults of 0.5 and 0.5, a full
            // visible-and-hidden cycle takes about a second.
            if (timer <= 0){
                if (isOn){
                    SetOff();
                }else{
                    SetOn();
                }
            }
        }
    }
}
