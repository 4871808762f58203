using System;
using UnityEngine;

/// <summary>
/// Feat display v2 b.
/// </summary>
[Serializable]
public class FeatDisplayB : MonoBehaviour
{
    public TextMesh[] featLabels = new TextMesh[3];
    public CheckBoxB[] featCheckBoxes = new CheckBoxB[3];
    public FeatManager featManager;
    public TextMesh levelLabel;
    public TextMesh rankLabel;
    public int forceFeatLevel = -1;
    public GameObject normalLevelElements;
    public GameObject grandmasterElements;

    private bool teaserMode;

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    public virtual void OnEnable()
    {
        UpdateFeatsDisplay();
    }

    /// <summary>
    /// Sets the feat level.
    /// </summary>
    /// <param name='newLevel'>
    /// New level.
    /// </param>
    public virtual void SetFeatLevel(int newLevel)
    {
        forceFeatLevel = newLevel;
        UpdateFeatsDisplay();
    }

    /// <summary>
    /// Sets the teaser mode.
    /// </summary>
    /// <param name='b'>
    /// If set to <c>true</c> b.
    /// </param>
    public virtual void SetTeaserMode(bool b)
    {
        teaserMode = b;
        UpdateFeatsDisplay();
    }

    /// <summary>
    /// Updates the feats display.
    /// </summary>
    public virtual void UpdateFeatsDisplay()
    {
        if (featManager == null)
            featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
        if (featManager == null){
            Debug.Log("aborting, no feat manager");
            return;
        }

        // The real rank is read before any forced level so the grandmaster check reflects actual
        // progress, not the rank being previewed.
        int currentFeatLevel = featManager.GetCurrentFeatLevel();
        bool grandmaster = (currentFeatLevel == featManager.GetFinalFeatLevel());
        if (forceFeatLevel >= 0)
            currentFeatLevel = forceFeatLevel;
        string currentRankName = featManager.NameForFeatLevel(currentFeatLevel);
        // Teaser mode hides the rank name but still shows the rank number.
        if (teaserMode)
            currentRankName = "???";
        if (levelLabel != null)
            levelLabel.text = "Rank " + currentFeatLevel + ":";
        if (rankLabel != null)
            rankLabel.text = currentRankName;
        // Normal-level elements are hidden for a grandmaster but never re-shown here, so they stay
        // hidden once hidden.
        if (grandmaster){
            normalLevelElements.SetActive(false);
        }

        // Slots beyond the number of feats at this rank get null and are hidden.
        for (int i = 0; i < featLabels.Length; i++){
            Feat f = featManager.GetFeatAtLevel(i, currentFeatLevel);
            if (featLabels[i] != null)
                featLabels[i].gameObject.SetActive(f != null);
            if (featCheckBoxes[i] != null)
                featCheckBoxes[i].gameObject.SetActive(f != null);
            if (f != null){
                string fDescription = f.description;
                if (teaserMode)
                    fDescription = "???";
                bool fAchieved = f.IsAchieved();
                // Each label and checkbox is optional per slot; a missing one is skipped rather
                // than failing.
                if (featLabels[i] != null)
                    featLabels[i].text = fDescription;
                if (featCheckBoxes[i] != null)
                    featCheckBoxes[i].SetEnabled(fAchieved);
            }else{
                Debug.Log("only null feats");
            }
        }

    }



}
