/// <summary>
/// Reads end-of-game statistics that were saved in PlayerPrefs under keys prefixed "PostGame" and
/// turns them into multi-line text for several exSpriteFont labels. Start fills the labels first
/// and then looks up the scene's AlertManager. UpdateFromPrefs rebuilds every string from the
/// stored values each time it runs, so calling it again refreshes the display. featsText and
/// advStatsText must be assigned in the Inspector, while the combo and bonus labels are optional.
/// </summary>
[System.Serializable]
public class PostGameSummary : UnityEngine.MonoBehaviour
{
    public exSpriteFont totalScoreText;
    public exSpriteFont mainStatsText;
    public exSpriteFont advStatsText;
    public exSpriteFont totalACText;
    public exSpriteFont total4xText;
    public exSpriteFont total5xText;
    public exSpriteFont totalMText;
    public exSpriteFont totalSMText;
    public exSpriteFont summaryComboText;
    public exSpriteFont summaryBonusLabel;
    public exSpriteFont featsText;
    /// <summary>
    /// Found by a scene-wide search in Start, after the labels are filled. It stays null if no
    /// AlertManager exists.
    /// </summary>
    private AlertManager alertManager;

    public PostGameSummary()
    {
    }

    /// <summary>
    /// UpdateFromPrefs runs before the AlertManager lookup. Filling the labels therefore does not
    /// depend on that object existing.
    /// </summary>
    public virtual void Start()
    {
        this.UpdateFromPrefs();
        this.alertManager = ((AlertManager)(object)UnityEngine.Object.FindObjectOfType(typeof(AlertManager)));
    }

    /// <summary>
    /// Builds four strings one after another and reuses the local text for each. Any key that was
    /// never saved reads as 0 from PlayerPrefs, so a fresh install shows zero counts rather than
    /// failing.
    /// </summary>
    public virtual void UpdateFromPrefs()
    {
        string text = string.Empty;
        // The AC, M and SM counts read here come from the same keys as the bonus lines built
        // further down, so both displays always agree.
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("4x Combos (4x): ", UnityEngine.PlayerPrefs.GetInt("PostGame4x")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\n5x Combos (5x): ", UnityEngine.PlayerPrefs.GetInt("PostGame5x")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nMassives (M): ", UnityEngine.PlayerPrefs.GetInt("PostGameM")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nSupermassives (SM): ", UnityEngine.PlayerPrefs.GetInt("PostGameSM")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nAll Clears (AC): ", UnityEngine.PlayerPrefs.GetInt("PostGameAC")));
        this.featsText.text = text;
        // The elapsed time is capped at 120 seconds, so the clock never shows more than 2:00. For
        // example, 95 gives "1:35", 7 gives "0:07", and 200 is clamped to "2:00".
        int num = UnityEngine.PlayerPrefs.GetInt("PostGameTotalSeconds");
        if (num > 120)
        {
            num = 120;
        }
        string left = Boo.Lang.Runtime.RuntimeServices.op_Addition((num / 60).ToString(), ":");
        // The "00" format pads single-digit seconds, so 65 seconds shows as "1:05" and not "1:5".
        string left2 = (num % 60).ToString("00");
        string value = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, left), left2);
        text = string.Empty;
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("Game Time: ", value));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nTotal Blocks: ", UnityEngine.PlayerPrefs.GetInt("PostGameTotalBlocks")));
        // F0 rounds the float to a whole number with no decimals, so 12.6 displays as "13pts".
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nPoints Per Block: ", UnityEngine.PlayerPrefs.GetFloat("PostGamePointsPerBlock").ToString("F0")), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nTotal Taps: ", UnityEngine.PlayerPrefs.GetInt("PostGameTotalTaps")));
        // F2 keeps two decimals, so 3.456 displays as "3.46".
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nTaps Per Second: ", UnityEngine.PlayerPrefs.GetFloat("PostGameTapsPerSecond").ToString("F2")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\nTotal Combos: ", UnityEngine.PlayerPrefs.GetInt("PostGameTotalCombos")));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nAvg Combo: ", UnityEngine.PlayerPrefs.GetInt("PostGamePointsPerCombo")), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nBest Combo: ", UnityEngine.PlayerPrefs.GetInt("PostGameBestCombo")), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, "\n");
        this.advStatsText.text = text;
        // Each multiplier line shows the block count times ten points per multiplier step. For
        // example, 7 blocks at 3X gives "3X: 30pts x 7 = 210pts". Each count is read twice, once
        // for display and once for the product.
        text = "Combos";
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n1X: 10pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt1x")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt1x") * 10), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n2X: 20pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt2x")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt2x") * 20), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n3X: 30pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt3x")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt3x") * 30), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n4X: 40pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt4x")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt4x") * 40), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\n5X: 50pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt5x")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameBlocksAt5x") * 50), "pts"));
        // The null check lets scenes without this label reuse the component. Without it, the
        // assignment would throw and the bonus block below would never be written.
        if (this.summaryComboText != null)
        {
            this.summaryComboText.text = text;
            UnityEngine.Debug.Log("assigned text");
        }
        // All Clears and Massives are worth 50 points each and Supermassives 100. For example, 2
        // SM gives "SM: 100pts x 2 = 200pts".
        text = "Bonuses";
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nAC: 50pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameAC")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameAC") * 50), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nM: 50pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameM")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameM") * 50), "pts"));
        text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("\nSM: 100pts x ", UnityEngine.PlayerPrefs.GetInt("PostGameSM")), " = "), UnityEngine.PlayerPrefs.GetInt("PostGameSM") * 100), "pts"));
        // The same optional-label guard as the combo block applies, so a missing bonus label skips
        // only this assignment.
        if (this.summaryBonusLabel != null)
        {
            this.summaryBonusLabel.text = text;
            UnityEngine.Debug.Log("assigned text");
        }
    }

    /// <summary>
    /// Empty per-frame hook. The labels change only when UpdateFromPrefs is called.
    /// </summary>
    public virtual void Update()
    {
    }
}
