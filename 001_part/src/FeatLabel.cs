/*
 * Shows one feat as a check box and a description, looked up by its preference name through the
 * scene's FeatManager. The box is full only when that feat reports itself achieved.
 */
using System;
using UnityEngine;

/// <summary>
/// Feat label.
/// </summary>
[Serializable]
public class FeatLabel : MonoBehaviour
{
    public CheckBox checkBox;
    public exSpriteFont label;
    public string prefName = String.Empty;
    private FeatManager featManager;

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        // Start caches the manager and refreshes only if a preference name was already set in the
        // inspector; FeatPage sets the name later and calls UpdateFromPref itself.
        featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
        if (prefName != String.Empty)
            UpdateFromPref();
    }

    /// <summary>
    /// Updates from pref.
    /// </summary>
    public virtual void UpdateFromPref()
    {
        // The lookup is repeated here because UpdateFromPref may run before this object's Start,
        // as when FeatPage calls it.
        if (featManager == null)
            featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
        if (featManager == null)
            return;
        if (prefName == String.Empty)
            return;

        // An unknown name gives null: the box is emptied and the label keeps whatever text it had.
        Feat f = featManager.GetFeat(prefName);
        if (f != null && f.IsAchieved())
            checkBox.SetFull();
        else
            checkBox.SetEmpty();
        if (f != null)
            label.text = f.description;

        if (f != null)
            Debug.Log("In Feat, successfully update " + f.prefName + " to " + f.IsAchieved());
    }

}
