/*
 * Fills one rank page: it shows the rank number, points a PrefLock at that rank's unlock
 * preference and binds each FeatLabel slot to the feat at the same index within the rank.
 */
using System;
using UnityEngine;

/// <summary>
/// Feat page.
/// </summary>
[Serializable]
public class FeatPage : MonoBehaviour
{

    public FeatLabel[] featLabels = new FeatLabel[4];
    public FeatManager featManager;
    public exSpriteFont label;
    public PrefLock prefLock;
    public int featLevel;
                
    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        if (label != null)
            label.text = String.Empty + featLevel;
        if (prefLock != null){
            // This is the key FeatManager.UnlockFeatLevel sets to 1; featLevel 5 gives
            // "FeatArcadeLevel5".
            prefLock.prefNameBool = "FeatArcadeLevel" + featLevel;
            prefLock.updateFromPref();
        }
        featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
        if (featManager == null)
            return;

        for (int i = 0; i < featLabels.Length; i++){
            // The name is assigned before UpdateFromPref, which returns early on an empty name.
            featLabels[i].prefName = featManager.GetFeatAtLevel(i, featLevel).prefName;
            //performs updates from featManager
            featLabels[i].UpdateFromPref();
        }

    }
}
