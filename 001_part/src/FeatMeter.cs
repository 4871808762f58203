/*
 * Drives an in-game meter of special clears: Massive, SuperMassive, All Clear and combos from 1x
 * to 5x. Each has On and Off objects, Massive and SuperMassive also a Ready object, and five of
 * them a counter text. Callers mark feats with ChainFeat, reset them with ClearFeatChain or flag
 * readiness with SetFeatReady. Each of these calls rebuilds every row from the flags through
 * UpdateToCurrentState and SetState. Counters change only through SetCounter, and Start does
 * nothing, so the scene's initial activation shows until the first such call.
 */
using System;
using UnityEngine;
/// <summary>
/// Feat meter.
/// </summary>
[Serializable]
public class FeatMeter : MonoBehaviour
{
    /// <summary>
    /// Massive and SuperMassive each have a counter and On, Off and Ready objects. SetState and
    /// SetCounter use them without null checks, so every one must be assigned.
    /// </summary>
    public TextMesh superMassiveCounter;
    public GameObject superMassiveOn;
    public GameObject superMassiveOff;
    public GameObject superMassiveReady;
    public TextMesh massiveCounter;
    public GameObject massiveOn;
    public GameObject massiveOff;
    public GameObject massiveReady;
    /// <summary>
    /// All Clear, 5x and 4x have counters but no Ready object.
    /// </summary>
    public TextMesh allClearCounter;
    public GameObject allClearOn;
    public GameObject allClearOff;
    public TextMesh combo5xCounter;
    public GameObject combo5xOn;
    public GameObject combo5xOff;
    public TextMesh combo4xCounter;
    public GameObject combo4xOn;
    public GameObject combo4xOff;
    /// <summary>
    /// The 3x, 2x and 1x combos have only On and Off objects and no counter.
    /// </summary>
    public GameObject combo3xOn;
    public GameObject combo3xOff;
    public GameObject combo2xOn;
    public GameObject combo2xOff;
    public GameObject combo1xOn;
    public GameObject combo1xOff;
    
    /// <summary>
    /// Ready flags exist only for Massive and SuperMassive and take precedence over their chained
    /// flags.
    /// </summary>
    bool massiveIsReady = false;
    bool superMassiveIsReady = false;
    /// <summary>
    /// Chained flags are set one at a time by ChainFeat and all cleared together by ClearFeatChain.
    /// </summary>
    bool combo1xChained = false;
    bool combo2xChained = false;
    bool combo3xChained = false;
    bool combo4xChained = false;
    bool combo5xChained = false;
    bool allClearChained = false;
    bool massiveChained = false;
    bool superMassiveChained = false;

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
    }

    /// <summary>
    /// Sets the counter.
    /// </summary>
    /// <param name='feat'>
    /// Feat.
    /// </param>
    /// <param name='amt'>
    /// Amount.
    /// </param>
    public virtual void SetCounter(FeatMeterFeat feat, int amt)
    {
        // "" + amt turns the number into text, so 12 shows as "12". Combo1X to Combo3X have no
        // counter and leave everything unchanged.
        switch(feat){
            case FeatMeterFeat.Massive: massiveCounter.text = "" + amt; break;
            case FeatMeterFeat.SuperMassive: superMassiveCounter.text = "" + amt; break;
            case FeatMeterFeat.AllClear: allClearCounter.text = "" + amt; break;
            case FeatMeterFeat.Combo4X: combo4xCounter.text = "" + amt; break;
            case FeatMeterFeat.Combo5X: combo5xCounter.text = "" + amt; break;
        }
    }

    /// <summary>
    /// Chains the feat.
    /// </summary>
    /// <param name='feat'>
    /// Feat.
    /// </param>
    public virtual void ChainFeat(FeatMeterFeat feat)
    {
        // Setting a flag that is already true changes nothing, so chaining the same feat twice is
        // harmless.
        switch(feat){
            case FeatMeterFeat.Massive: massiveChained = true; break;
            case FeatMeterFeat.SuperMassive: superMassiveChained = true; break;
            case FeatMeterFeat.AllClear: allClearChained = true; break;
            case FeatMeterFeat.Combo1X: combo1xChained = true; break;
            case FeatMeterFeat.Combo2X: combo2xChained = true; break;
            case FeatMeterFeat.Combo3X: combo3xChained = true; break;
            case FeatMeterFeat.Combo4X: combo4xChained = true; break;
            case FeatMeterFeat.Combo5X: combo5xChained = true; break;
        }
        // Redraws all eight rows, not just the one that changed.
        UpdateToCurrentState();
    }
    
    public virtual void ClearFeatChain()
    {
        // The Ready flags are not reset here, so a Ready Massive stays Ready after the chain is
        // cleared.
        massiveChained = false;
        superMassiveChained = false;
        allClearChained = false;
        combo1xChained = false;
        combo2xChained = false;
        combo3xChained = false;
        combo4xChained = false;
        combo5xChained = false;
        UpdateToCurrentState();
    }


    /// <summary>
    /// Sets the feat ready.
    /// </summary>
    /// <param name='feat'>
    /// Feat.
    /// </param>
    /// <param name='which'>
    /// Which.
    /// </param>
    public virtual void SetFeatReady(FeatMeterFeat feat, bool which)
    {
         // Only Massive and SuperMassive have a Ready state; other values change no flag but still
         // redraw.
         switch(feat){
            case FeatMeterFeat.Massive: massiveIsReady = which; break;
            case FeatMeterFeat.SuperMassive: superMassiveIsReady = which; break;
           }
         UpdateToCurrentState();
    }
    
    void UpdateToCurrentState()
    {
        // The precedence is Ready, then On, then Off. Example: with both massiveIsReady and
        // massiveChained true the row shows Ready; after SetFeatReady(Massive, false) it falls
        // back to On.
        if (massiveIsReady)
            SetState(FeatMeterFeat.Massive, FeatMeterState.Ready);
        else if (massiveChained)
            SetState(FeatMeterFeat.Massive, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Massive, FeatMeterState.Off);
        
            
        if (superMassiveIsReady)
            SetState(FeatMeterFeat.SuperMassive, FeatMeterState.Ready);
        else if (superMassiveChained)
            SetState(FeatMeterFeat.SuperMassive, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.SuperMassive, FeatMeterState.Off);
        
        // The remaining feats have only two states, On when chained and Off otherwise.
        if (allClearChained)
            SetState(FeatMeterFeat.AllClear, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.AllClear, FeatMeterState.Off);
        
        if (combo1xChained)
            SetState(FeatMeterFeat.Combo1X, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Combo1X, FeatMeterState.Off);
        
        if (combo2xChained)
            SetState(FeatMeterFeat.Combo2X, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Combo2X, FeatMeterState.Off);
        
        if (combo3xChained)
            SetState(FeatMeterFeat.Combo3X, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Combo3X, FeatMeterState.Off);
        
        if (combo4xChained)
            SetState(FeatMeterFeat.Combo4X, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Combo4X, FeatMeterState.Off);
        
        if (combo5xChained)
            SetState(FeatMeterFeat.Combo5X, FeatMeterState.On);
        else
            SetState(FeatMeterFeat.Combo5X, FeatMeterState.Off);
    }

    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name='feat'>
    /// Feat.
    /// </param>
    /// <param name='state'>
    /// State.
    /// </param>
    void SetState(FeatMeterFeat feat, FeatMeterState state)
    {
        // Exactly one of these three is true, so each Massive or SuperMassive row shows one
        // object.
        bool offState = state == FeatMeterState.Off;
        bool onState = state == FeatMeterState.On;
        bool readyState = state == FeatMeterState.Ready;
        
        switch(feat){
            case FeatMeterFeat.Massive: 
                massiveOn.SetActive(onState);
                massiveOff.SetActive(offState);
                massiveReady.SetActive(readyState);
                break;
            case FeatMeterFeat.SuperMassive: 
                superMassiveOn.SetActive(onState);
                superMassiveOff.SetActive(offState);
                superMassiveReady.SetActive(readyState);
                break;
            // These rows have no Ready object, so a Ready state would hide both their On and Off
            // objects; UpdateToCurrentState never passes Ready for them.
            case FeatMeterFeat.AllClear:
                allClearOn.SetActive(onState);
                allClearOff.SetActive(offState);
                break;
            case FeatMeterFeat.Combo1X: 
                combo1xOn.SetActive(onState);
                combo1xOff.SetActive(offState);
                break;
            case FeatMeterFeat.Combo2X: 
                combo2xOn.SetActive(onState);
                combo2xOff.SetActive(offState);
                break;
            case FeatMeterFeat.Combo3X: 
                combo3xOn.SetActive(onState);
                combo3xOff.SetActive(offState);
                break;
            case FeatMeterFeat.Combo4X: 
                combo4xOn.SetActive(onState);
                combo4xOff.SetActive(offState);
                break;
            case FeatMeterFeat.Combo5X: 
                combo5xOn.SetActive(onState);
                combo5xOff.SetActive(offState);
                break;
        }
    }
}
