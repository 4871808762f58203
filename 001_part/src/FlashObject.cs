using System;
using UnityEngine;
/// <summary>
/// Flash object.
/// options for flashing, animating, and activating/deactivating gameobjects
/// </summary>
[Serializable]
public class FlashObject : MonoBehaviour
{
    public GameObject target;
    public float onLength = 0.5f;
    public float offLength = 0.5f;
    public int cycles = 10;
    private int cyclesLeft;
    float timer = 0.5f;
    bool isOn = true;
    bool animating = true;
    private bool hasFired = false;

    

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()

    {
        // The target starts hidden and only blinks once Fire is called.
        SetOff();
        timer = onLength;
    }

    /// <summary>
    /// Sets the on.
    /// </summary>
    public virtual void SetOn()

    {
        target.SetActive(true);
        isOn = true;
        timer = onLength;
    }

    /// <summary>
    /// Sets the off.
    /// </summary>
    public virtual void SetOff()
    {
        target.SetActive(false);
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
            if (timer <= 0){
                if (isOn){
                    // A cycle is counted when the target turns off, so cycles sets the number of
                    // visible blinks.
                    cyclesLeft--;
                    SetOff();
                }else{
                    SetOn();
                }
            }
            // Before the first Fire cyclesLeft is 0, so the first Update stops the animation and
            // leaves the target hidden.
            if (cyclesLeft <= 0){
                animating = false;
                SetOff();
            }
        }
    }

    /// <summary>
    /// Fire this instance.
    /// </summary>
    public virtual void Fire()
    {
        hasFired = true;
        cyclesLeft = cycles;
        animating = true;
        SetOn();
    }
}
