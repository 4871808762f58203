/*
 * Holds the list of arcade feats, groups them into sixteen ranks and tracks the rank the player
 * has reached. Per-feat state lives in each Feat, while rank unlocks are also written to
 * PlayerPrefs under "FeatArcadeLevel" plus the rank number, the key FeatPage hands to its
 * PrefLock. Start finds the AlertManager, builds the list, then unlocks the next rank if the
 * current one is complete. AchieveFeat marks a feat and queues an alert; UnlockFeatLevel reports
 * ranks to the Google manager, queues a rank alert and unlocks that rank's feats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Feat manager.
/// Establishes and remembers feats and levels
/// </summary>
[Serializable]
public class FeatManager : MonoBehaviour
{
    private int arcadeType = 0;
    private int puzzleType = 1;
    private bool initialized = false;
    /// <summary>
    /// List order matters: GetFeatAtLevel numbers the feats within a rank in the order they were
    /// added here.
    /// </summary>
    private List<Feat> feats = new List<Feat>();
    private AlertManager alertManager;

    /// <summary>
    /// Prefix of the per-rank unlock keys; rank 4 uses "FeatArcadeLevel4".
    /// </summary>
    private string featLevelPref = "FeatArcadeLevel"; 

    /// <summary>
    /// Awake this instance.
    /// </summary>
    public virtual void Awake()
    {
        // If more than one FeatManager exists when this one wakes, this one destroys its own
        // GameObject.
        FeatManager[] a = (FeatManager[]) FindObjectsOfType(typeof(FeatManager));
        if (a.Length > 1)
            Destroy(gameObject);
    }

 
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {
        // AlertManager must be found before UpdateFeatLevel, which may queue a rank alert.
        // Initialize must fill the list first: with an empty list GetCurrentFeatLevel returns 16,
        // because no feat is unachieved, and UpdateFeatLevel would then unlock rank 17.
        FindManagers();
        if (!initialized) { Initialize(); }
        UpdateFeatLevel();
    }
    /// <summary>
    /// Finds the managers.
    /// </summary>
    public virtual void  FindManagers()
    {
        alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
    }

    
    /// <summary>
    /// Initialize this instance.
    /// </summary>
    public virtual void Initialize()
    {
        // Start checks this flag so the list is built only once.
        initialized = true;
        
        //achieve a certain number of feats per level
        feats.Add(new Feat("arcade_F_playonce", "Play a game", 1));
        
        // The third argument is the rank; ranks 1 to 15 each get three feats and rank 16 only the
        // Grandmaster feat.
        feats.Add(new Feat("arcade_F_onecombo", "Form a combo", 1));
        feats.Add(new Feat("arcade_F_M_lv1", "Get 1 Massive (M)", 1));
        
        feats.Add(new Feat("arcade_F_AC_lv1", "Get 1 All Clear (AC)", 2));
        feats.Add(new Feat("arcade_F_4x_lv1", "Get 1 of 4x Combo", 2));
        feats.Add(new Feat("arcade_F_speed_lv1", "Survive Slow or higher", 2));
        
        
        feats.Add(new Feat("arcade_F_AC_lv2", "Get 2 All Clears (AC)", 3));
        feats.Add(new Feat("arcade_F_4x_lv2", "Get 2 of 4x Combos", 3));
        feats.Add(new Feat("arcade_F_speed_lv2", "Survive Normal or higher", 3));
        
        feats.Add(new Feat("arcade_F_M_lv2", "Get 3 Massives (M)", 4));
        feats.Add(new Feat("arcade_F_AC_lv3", "Get 5 All Clears (AC)", 4));
        feats.Add(new Feat("arcade_F_score_lv1", "Score 1000+", 4));
        
        feats.Add(new Feat("arcade_F_SM_lv1", "Get 1 Supermassive (SM)", 5));
        feats.Add(new Feat("arcade_F_5x_lv1", "Get 1 of 5x Combo", 5));
        feats.Add(new Feat("arcade_F_speed_lv3", "Survive Adept or higher", 5));
        
        feats.Add(new Feat("arcade_F_4x_lv4", "Get 10 of 4x Combos", 6));
        feats.Add(new Feat("arcade_F_AC_lv4", "Get 10 All Clears (AC)", 6));
        feats.Add(new Feat("arcade_F_score_lv2", "Score 2000+", 6));
        
        feats.Add(new Feat("arcade_F_SM_lv3", "Get 3 Supermassives (SM)", 7));
        feats.Add(new Feat("arcade_F_5x_lv3", "Get 3 of 5x Combos", 7));
        feats.Add(new Feat("arcade_F_speed_lv4", "Survive Fury or higher", 7));
        
        feats.Add(new Feat("arcade_F_M_lv5", "Get 15 Massives (M)", 8));
        feats.Add(new Feat("arcade_F_4x_lv5", "Get 15 of 4x Combos", 8));
        feats.Add(new Feat("arcade_F_score_lv3", "Score 3000+", 8));
        
        feats.Add(new Feat("arcade_F_AC_lv5", "Get 15 All Clears (AC)", 9));
        feats.Add(new Feat("arcade_F_5x_lv4", "Get 5 of 5x Combos", 9));
        feats.Add(new Feat("arcade_F_speed_lv5", "Survive Reflex or higher", 9));
        
        feats.Add(new Feat("arcade_F_SM_lv4", "Get 5 Supermassives (SM)", 10));
        feats.Add(new Feat("arcade_F_slam_lv1", "1 of each (4x, 5x, AC, M, SM)", 10));
        feats.Add(new Feat("arcade_F_score_lv5", "Score 5000+", 10));
        
        feats.Add(new Feat("arcade_F_speed_lv6", "Survive Machine or higher", 11));
        feats.Add(new Feat("arcade_F_slam_lv2", "2 of each (4x, 5x, AC, M, SM)", 11));
        feats.Add(new Feat("arcade_F_AC_lv7", "Get 25 All Clears", 11));
        
        feats.Add(new Feat("arcade_F_M_lv7", "Get 25 Massives", 12));
        feats.Add(new Feat("arcade_F_score_lv6", "Score 6000+", 12));
        feats.Add(new Feat("arcade_F_speed_lv7", "Survive Gentle Rain", 12));
        
        feats.Add(new Feat("arcade_F_5x_lv5", "Get 8 of 5x Combos", 13));
        feats.Add(new Feat("arcade_F_SM_lv5", "Get 8 Supermassives (SM)", 13));
        feats.Add(new Feat("arcade_F_score_lv7", "Score 7000+", 13));

        feats.Add(new Feat("arcade_F_4x_lv6", "Get 20 of 4x Combos", 14));
        feats.Add(new Feat("arcade_F_M_lv8", "Get 30 Massives", 14));
        feats.Add(new Feat("arcade_F_AC_lv8", "Get 30 All Clears (AC)", 14));

        feats.Add(new Feat("arcade_F_5x_lv6", "Get 10 of 5x Combos", 15));
        feats.Add(new Feat("arcade_F_SM_lv6", "Get 10 Supermassives (SM)", 15));
        feats.Add(new Feat("arcade_F_score_lv8", "Score 8000+", 15));
        
        // Rank 16 matches the constants in GetTotalFeatLevelCount and GetFinalFeatLevel and the
        // last case of NameForFeatLevel; adding a rank means changing all of them.
        feats.Add(new Feat("arcade_F_Grandmaster", "Grandmaster", 16));
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so the wipe runs on the first start and
        // is then flagged done with 1.
        if (PlayerPrefs.GetInt("ResetFeatsAlpha105") == 0){
            ResetFeatProgress();
            PlayerPrefs.SetInt("ResetFeatsAlpha105", 1);
        }
    }

    /// <summary>
    /// Gets the total final feat level.
    /// </summary>
    /// <returns>
    /// The feat level count.
    /// </returns>
    public virtual int GetTotalFeatLevelCount()
    {
        return 16;
    }

    /// <summary>
    /// Names for feat level.
    /// </summary>
    /// <returns>
    /// The for feat level.
    /// </returns>
    /// <param name='n'>
    /// N.
    /// </param>
    public virtual string NameForFeatLevel(int n)
    {
        // Rank 0, which GetCurrentFeatLevel returns when nothing is unlocked, and any value
        // outside 1 to 16 fall to the default and read "Neophyte".
        switch(n)
        {case 1: return "Neophyte";
        case 2: return "Novice";
        case 3: return "Initiate";
        case 4: return "Apprentice";
        case 5: return "Journeyman";
        case 6: return "Professional";
        case 7: return "Veteran";
        case 8: return "Tactician";
        case 9: return "Expert";
        case 10: return "Elite";
        case 11: return "1-Dan";
        case 12: return "2-Dan";
        case 13: return "3-Dan";
        case 14: return "Sensei";
        case 15: return "Master";
        case 16: return "Grandmaster";
        default: return "Neophyte";
        }
    }

    /// <summary>
    /// Resets the feat progress.
    /// </summary>
    public virtual void ResetFeatProgress()
    {
        SetFeatLevelUnachieved(1);
        // Clears and locks ranks 1 to 20, writing 0 to each of their unlock keys, then unlocks
        // rank 1. That unlock reports rank 1 to the Google manager but queues no rank alert,
        // because the alert needs n above 1.
        for (int i = 1; i <= 20; i++){
            SetFeatLevelUnachieved(i);
            LockFeatLevel(i);
        }
        UnlockFeatLevel(1);
            
    }

    /// <summary>
    /// Achieves the feat.
    /// </summary>
    /// <param name='name'>
    /// Name.
    /// </param>
    public virtual void AchieveFeat(string name)
    {
       
        // Every feat with this exact name is checked; a name not in the list does nothing, and
        // only feats whose IsAchievable returns true are achieved and announced.
        foreach (Feat f in feats)
            if(f.prefName == name) {
                if (f.IsAchievable()){
                    f.Achieve();
                    
                    alertManager.QueueAlert("Feat Achieved!", f.description);
                    Debug.Log("ACHIEVED FEAT AND QUEUED ALERT!!");
                 }
            }
    }

    /// <summary>
    /// Updates the feat level.
    /// </summary>
    public virtual void UpdateFeatLevel()
    {
        // Only the current rank is examined, so one call advances at most one rank. Example: at
        // rank 3 with all three rank-3 feats achieved, it calls UnlockFeatLevel(4). A rank with no
        // feats counts as complete.
        int n = GetCurrentFeatLevel();
        bool allFeatsEarned = true;
        int incompleteCount = 0;
        
        foreach (Feat f in feats) {
            if (f.level == n) {
                if (!f.IsAchieved()){
                    incompleteCount++;
                    // The count is at least 1 here, so the first unachieved feat ends the loop.
                    if (incompleteCount > 0){
                        allFeatsEarned = false;
                        break;
                    }
                }
            }
        }
        
        if (allFeatsEarned)
            UnlockFeatLevel(n+1);
    }

    /// <summary>
    /// Sets the feat level unachieved.
    /// </summary>
    /// <param name='n'>
    /// N.
    /// </param>
    public virtual void SetFeatLevelUnachieved(int n)
    {
        
        // Clears achievement for every feat of rank n; other ranks are untouched.
        foreach (Feat f in feats) {
            if (f.level == n) {
                    f.SetUnAchieved();
            }
        }
    }

    public virtual void UnlockFeatLevel(int n)
    {
        // Reports every rank from 1 to n each time, so unlocking rank 4 sends four reports.
        ReportProgressRankAchievement(n);
        
        // The rank alert fires only for ranks 2 to 16 whose unlock key is still 0, and shows n-1,
        // the rank just finished. Example: UnlockFeatLevel(4) on a fresh key queues an alert for
        // rank 3.
        if (n > 1 && n <= GetTotalFeatLevelCount() && PlayerPrefs.GetInt(featLevelPref + n) == 0)
            alertManager.QueueRankAlert("Rank Awarded!", String.Empty, n-1);
        
        
        // Written after the check above, so unlocking the same rank again does not repeat the
        // alert.
        PlayerPrefs.SetInt(featLevelPref + n, 1);
        foreach (Feat f in feats) {
            if (f.level == n) {
                    f.SetUnlocked();
            }
        }
    }

    public virtual void LockFeatLevel(int n)
    {
       
        // Writing 0 means a later unlock of this rank alerts again.
        PlayerPrefs.SetInt(featLevelPref + n, 0);
        foreach (Feat f in feats) {
            if (f.level == n) {
                    f.SetLocked();
            }
        }
        // Locking a rank also clears its achievements.
        SetFeatLevelUnachieved(n);
    }
    /// <summary>
    /// Gets the feat description.
    /// </summary>
    /// <returns>
    /// The feat description.
    /// </returns>
    public virtual string GetFeatDescription()
    {
        return String.Empty;
    }

    /// <summary>
    /// Gets the feat.
    /// </summary>
    /// <returns>
    /// The feat.
    /// </returns>
    /// <param name='name'>
    /// Name.
    /// </param>
    public virtual Feat GetFeat(string name)
    {
        
        // Returns the first feat with this exact name, or null if none matches.
        foreach (Feat f in feats){
            if (f.prefName == name)
                return f;
        }
        return null;
    }

    /// <summary>
    /// Gets the current feat level.
    /// </summary>
    /// <returns>
    /// The current feat level.
    /// </returns>
    public virtual int GetCurrentFeatLevel()
    {
        // Takes the highest rank among unlocked feats, or 0 if none is unlocked. The flag below
        // stays true only when every feat is achieved, and then the final rank 16 is returned
        // instead.
        int highestLevel = 0;
        bool allUnlocked = true;
        foreach (Feat f in feats) {
            if(!f.IsAchieved())
                allUnlocked = false;
            if(f.IsUnlocked() && f.level > highestLevel){
                highestLevel = f.level;
            }
        }
        if (allUnlocked)
            highestLevel = GetFinalFeatLevel();
        return highestLevel;
    }

    public virtual int GetFinalFeatLevel()
    {
        return 16;
    }

    /// <summary>
    /// Gets the feat at a certain level.
    /// </summary>
    /// <returns>
    /// The feat at level.
    /// </returns>
    /// <param name='fIndex'>
    /// Index
    /// </param>
    /// <param name='fLevel'>
    /// Level.
    /// </param>
    public virtual Feat GetFeatAtLevel(int fIndex, int fLevel)
    {
        // The counter advances only on feats of rank fLevel, in list order. Example: (1, 2)
        // returns "Get 1 of 4x Combo", while (3, 2) and (1, 16) return null.
        int counter = 0;
        foreach (Feat f in feats){
            if (f.level == fLevel){
                if (counter == fIndex)
                    return f;
                counter++;
            }
        }
        return null;
    }


    /// <summary>
    /// Devs the reset feats.
    /// </summary>
    public virtual void DevResetFeats()
    {
        ResetFeatProgress();
    }

    /// <summary>
    /// Devs the next feat level.
    /// </summary>
    public virtual void DevNextFeatLevel()
    {
        // Achieves each unachieved feat of the current rank through AchieveFeat, so alerts are
        // queued as in play, then lets UpdateFeatLevel unlock the next rank.
        int n = GetCurrentFeatLevel();
        foreach (Feat f in feats) {
            if (f.level == n) {
                if (!f.IsAchieved()){
                    AchieveFeat(f.prefName);
                }
                    
            }
        }
        UpdateFeatLevel();
    }
    
    public virtual void ReportProgressRankAchievement(int n){
       
        // With no GoogleManagerJS in the scene nothing is reported. Otherwise SendMessage calls
        // ReportRankAchieved by name on that GameObject's components, once for each rank from 1 to
        // n.
        GoogleManagerJS gm = (GoogleManagerJS) FindObjectOfType(typeof(GoogleManagerJS));
        if (gm){
            Debug.Log("ReportProgressRankAchievement");
            for (int i = 1; i <= n; i++){
                gm.gameObject.SendMessage("ReportRankAchieved", i);
            }
        }
    }

    /// <summary>
    /// Saves the feat.
    /// </summary>
    /// <param name='featName'>
    /// Feat name.
    /// </param>
    public virtual void SaveFeat(String featName)
    {
    }

    /// <summary>
    /// Loads the feat.
    /// </summary>
    /// <param name='featName'>
    /// Feat name.
    /// </param>
    public virtual void LoadFeat(String featName)
    {
    }



}
