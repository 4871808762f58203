/*
 * Gives pressed-in feedback by shrinking the object's x and y scale in OnPressed, growing it back
 * in Recover and snapping it to full size in OnReleased; z scale always stays 1.
 */
using UnityEngine;

[System.Serializable]
public class FrameMover : MonoBehaviour {
    private float scaleAmt;
    private float scale;
    private float recoverRate;
    
    public FrameMover () {
        scaleAmt = .99f;
        scale = 1f;
        recoverRate = .05f;
    }
    
    public virtual void Start () {

    }

    public virtual void Update () {

    }
    
    public virtual void OnPressed () {
        Debug.Log("FrameMover OnMouseDown");
        scale = scaleAmt;
        transform.localScale = new Vector3(scale,scale,1f);
    }
    
    public virtual void Recover () {
        if (scale < 1f) {
            // Growth is per second, not per call: from 0.99 at a rate of 0.05, full size returns
            // after about 0.2 seconds of Recover calls.
            scale += recoverRate * Time.deltaTime;
            // Clamps any overshoot so the scale never goes above 1.
            if (!(scale <= 1f)) {
                scale = 1f;
            }
            transform.localScale = new Vector3(scale,scale,1f);
        }
    }
    
    public virtual void OnReleased() {
        transform.localScale = new Vector3(1,1,1);
    }

    public virtual void OnMouseDown () {
    }

    public virtual void OnMouseDrag () {
    }

    public virtual void OnMouseUp () {
    }

}
