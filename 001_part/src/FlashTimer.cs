using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Flash timer.
/// A timer that flashes any number of gameObjects (well, the renderers)
/// </summary>
[Serializable]
public class FlashTimer : MonoBehaviour
{
    float time = 0;
    float intervalOn = 0.4f;
    float intervalOff = 0.1f;
    float interval = 0.4f;
    bool flashing = true;
    public UnityScript.Lang.Array flashObjects = new UnityScript.Lang.Array();

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
    {
        time += Time.deltaTime;

        if (time > interval)
        {
            Debug.Log("flash");
            flashing = !flashing;
            int i;

            // A destroyed entry is removed and the pass stops, so the remaining objects miss this
            // toggle but are handled on the next interval.
            for (i = 0; i < flashObjects.length; i++){
                GameObject go = flashObjects[i] as GameObject;
                if (go == null){
                    flashObjects.RemoveAt(i);
                    i--;
                    break;
                }

                Debug.Log("flash Object " + flashing);
                // Each object needs its own renderer as well as any child renderers.
                go.renderer.enabled = flashing;
            
                Component[] children = go.GetComponentsInChildren(typeof(Renderer));
                int j = 0;
                foreach(Component child in children) {
                    ((Renderer)child).enabled = flashing;
                    j++;
                }
            }

            time = 0;
            // After toggling, visible time uses the on interval (0.4 s) and hidden time the off
            // interval (0.1 s).
            if (flashing)
                interval = intervalOn;
            else
                interval = intervalOff;

        }
    }
    
    /// <summary>
    /// Flashs the on.
    /// </summary>
    /// <returns>
    /// The on.
    /// </returns>
    public virtual bool FlashOn()
    {
        return flashing;
    }

    /// <summary>
    /// Adds the object.
    /// </summary>
    /// <param name='obj'>
    /// Object.
    /// </param>
    public virtual void AddObject(GameObject obj)
    {
        flashObjects.Add(obj);
    }
}
