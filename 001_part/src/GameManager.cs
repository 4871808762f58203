/*
 * Runs one play session of a stacking-block game. It reads the chosen mode from the GameNumber
 * preference, spawns and moves a column of BlockClass objects, scores the explosion and recolor
 * messages it receives, and decides when a round ends and which scene loads next. Start picks the
 * mode and subscribes to the "blocks" channel, and the first Update calls initialize, which sets
 * the fall and collapse speeds and starts either the arcade intro or the tutorial script. Each
 * later frame, Update passes through the pause, intro and outro gates, then advances the timer,
 * sends blocks, moves and removes them, handles keyboard selection and checks for a full board or
 * a finished puzzle. The ordered blockArray list is the state these steps share. GameOver writes
 * results, records and unlocks to PlayerPrefs through updatePrefs, then runs the outro, the
 * tutorial verdict or a scene change.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Per-second fall rates for arcade speed classes 0 to 7. initialize picks one from the
    /// ArcadeSpeedClass preference, and moveBlocks multiplies the chosen rate by the frame time.
    /// Classes 0 and 1 share the same rate of 60.
    /// </summary>
    private int speedStasis = 60;
    private int speedSlow = 60;
    private int speedNormal = 80;
    private int speedAdept = 120;
    private int speedFury = 190;
    private int speedGentleRain = 250;
    private int speedReflex = 350;
    private int speedMachine = 400;
    /// <summary>
    /// When true, each explosion spawns a floating text that rises 50 units over half a second and
    /// shows the points earned. When false, the points only show up through scoreText.
    /// </summary>
    private bool sendBlockPopScores = false;
    /// <summary>
    /// Gates every call this class makes into graphicGameAlerts, both adding combo and feat alert
    /// levels and clearing them.
    /// </summary>
    private bool useGraphicAlerts = true;
    public string exitScene;
    public TutorialManager tutManager;
    public Transform blockPrefab;
    public Transform textPrefab;
    public Transform modalAlertPrefab;
    public TextMesh scoreText;
    public GameObject scoreHolder;
    public TextMesh timerText;
    public TextMesh timerLabel;
    public GameObject timerHolder;
    public GraphicGameAlerts graphicGameAlerts;
    public TextMesh countdownText;
    public TextMesh countdownLabel;
    public Transform countdownHolder;
    public FlashObject finishUpWarning;
    public bool finishUpWarningFired;
    public FlashObject oneMinuteWarning;
    public bool oneMinuteWarningFired;
    public FlashObject tenSecondsWarning;
    public bool tenSecondsWarningFired;
    /// <summary>
    /// Starts just above zero, so the first timed frame in handleTimer drops it below zero and
    /// clears alerts. Nothing in this class raises it again, so that clear happens once per
    /// session.
    /// </summary>
    private float alertTimer = 0.01f;
    public FeatMeter featMeter;
    public TileSet countersTileSet;
    public GameObject statsDisplay;
    public GameObject countersDisplay;
    /// <summary>
    /// Blocks popped at each combo step (first through fifth explosion of a chain), summed from
    /// group sizes in _BlocksExploded and written to the PostGameBlocksAt keys.
    /// </summary>
    private int numBlocksAt1x;
    private int numBlocksAt2x;
    private int numBlocksAt3x;
    private int numBlocksAt4x;
    private int numBlocksAt5x;
    /// <summary>
    /// Per-session feat counts: all clears, fifth and fourth explosions in a chain, groups of six
    /// or more, and groups of four or five. HandleTutorialEnd compares them with the script
    /// minimums, and updatePrefs stores them and compares them with the saved records.
    /// </summary>
    private int countAC;
    private int count5x;
    private int count4x;
    private int countSM;
    private int countM;
    /// <summary>
    /// countTotalCombos rises once per chain, on its first explosion. countTaps rises on every
    /// explosion and every new color. countBlocks sums exploded group sizes and is the divisor for
    /// points per block.
    /// </summary>
    private int countTotalCombos;
    private int countTaps;
    private int countBlocks;
    private int bestComboScore;
    private int avgComboScore;
    private int countSeconds;
    /// <summary>
    /// Seconds of unpaused play since the session began. It drives the hype levels, the endless
    /// timer display, the 120-second minimum for stars and speed feats, and the saved survival
    /// time.
    /// </summary>
    private float gameTime;
    private bool devHideInterface;
    /// <summary>
    /// When the dev_hide_interface preference is 1, initialize deactivates every entry. Each of the
    /// ten slots therefore needs an object assigned.
    /// </summary>
    public GameObject[] devHideInterfaceElements = new GameObject[10];
    /// <summary>
    /// Mode flags. SetGameTypeFromPrefs clears the first five and sets them from GameNumber, and
    /// leaves doubleType, digType and dojoType as assigned in the inspector. An endless run sets
    /// arcadeType and endlessType together, and a practice run sets puzzleType and practiceType
    /// together, so checks on the wider flag also catch those runs.
    /// </summary>
    public bool puzzleType;
    public bool practiceType;
    public bool stasisType;
    public bool arcadeType;
    public bool endlessType;
    public bool doubleType;
    public bool digType;
    public bool dojoType;
    /// <summary>
    /// arcadeSpeedClass holds the ArcadeSpeedClass preference as a float. It selects the fall
    /// speed, the star thresholds, the record key suffix, the speed feats and the next speed to
    /// unlock.
    /// </summary>
    private float arcadeSpeedClass;
    private float doubleSpeedClass;
    private float digSpeedClass;
    public ColorPreview previews;
    /// <summary>
    /// Seconds between sends in timed modes. Update resets sendTimer to this value after each new
    /// block.
    /// </summary>
    public float sendInterval;
    /// <summary>
    /// Gap kept below dropHeight: a new block is sent early once the top block's maxY falls below
    /// dropHeight minus half its height minus this value.
    /// </summary>
    private float sendBuffer = 40f;
    /// <summary>
    /// Upper bound on blockArray.Count in timed modes. A board with exactly this many blocks can
    /// start the full-board countdown. sendStasisBlocks overwrites it with 10.
    /// </summary>
    public float maxBlocks = 30f;
    private float fallSpeed = 100f;
    /// <summary>
    /// Per-second rate handed to the blocks' fall methods for collapsing. initialize sets it to
    /// five times fallSpeed with a floor of 1000, and CheckEndlessLevelUp only ever raises it.
    /// </summary>
    public float collapseSpeed = 500f;
    /// <summary>
    /// Y position at which new blocks are instantiated, and the reference height for early sends.
    /// </summary>
    public float dropHeight = 500f;
    /// <summary>
    /// Seconds left on the arcade clock. handleTimer decrements it once per elapsed second, and
    /// StartOvertime resets it to 5 when it first goes negative.
    /// </summary>
    public int gameTimeLeft = 120;
    /// <summary>
    /// PlayerPrefs key that receives the final score when it is not null or empty.
    /// </summary>
    public string scorePref;
    /// <summary>
    /// When set, each block that sendStasisBlocks sends uses up one unit of blockSendLimit, and
    /// sending stops at zero. Puzzle levels 2.1 to 2.3 start at 150, and tutorial scripts supply
    /// their own limit.
    /// </summary>
    private bool blockSendLimited;
    private int blockSendLimit;
    /// <summary>
    /// Set by initialize, which Update calls on its first frame. The setup therefore runs after
    /// every Start in the scene.
    /// </summary>
    public bool initialized;
    public GameObject pauseMenuArcade;
    public GameObject pauseMenuFeatsHolder;
    private GameObject currentMenu;
    public GameObject customizeMenu;
    public GameObject activeGameObject;
    /// <summary>
    /// Fractional-second accumulator. In timed arcade it turns into whole-second decrements of
    /// gameTimeLeft. In endless it counts toward the next 20-second level-up.
    /// </summary>
    private float gameTimeBuffer;
    /// <summary>
    /// Survival progress written as "level-sublevel". SetGameTypeFromPrefs seeds the level from
    /// GameNumber, and CheckEndlessLevelUp advances it.
    /// </summary>
    private int endlessLevel;
    private int endlessSubLevel;
    private int score;
    /// <summary>
    /// Value currently shown in scoreText. animateScore moves it toward score a little each frame.
    /// </summary>
    private int scoreAnim;
    /// <summary>
    /// Points gathered since the last new color. _BlocksExploded raises bestComboScore from it, and
    /// _BlocksNewColor clears it.
    /// </summary>
    private int comboScore;
    private float starScore;
    private float sendTimer;
    /// <summary>
    /// Set once the arcade clock first runs out. It stops new sends, gives five more seconds, and
    /// changes how checkForFullBoard judges the board.
    /// </summary>
    private bool isOvertime;
    private float countdownTimer;
    private bool isCountdown;
    private int comboCount;
    private int sandwichCount;
    /// <summary>
    /// Starts true, so no play logic runs until initialize clears it. The return key toggles it in
    /// Update.
    /// </summary>
    private bool gamePaused = true;
    /// <summary>
    /// The two gates stop Update before the play logic while the arcade intro countdown runs and
    /// once the outro has started.
    /// </summary>
    private bool gameIntroPaused;
    private bool gameOutroPaused;
    /// <summary>
    /// Marks a win. It is set when the clock reaches overtime or when a puzzle finishes, and it
    /// picks the winning outro and allows unlocks in unlockNextLevel.
    /// </summary>
    private bool didSurvive;
    private bool gameIntro;
    private float gameIntroTimer = 3f;
    private int gameIntroState;
    /// <summary>
    /// The intro waits for GameIntroStartButtonPressed before the countdown animation is checked.
    /// </summary>
    private bool waitForGameIntroStartButton = true;
    /// <summary>
    /// Background intensity sent through MessageBGHypeLevel. It rises to 2 after 30 seconds and to
    /// 3 after 60 seconds of arcade play, and each level is sent once.
    /// </summary>
    private int bgHypeLevel = 1;
    /// <summary>
    /// Limits each chain to one MessageBGHypeFlare. _BlocksNewColor clears it.
    /// </summary>
    private bool bgHypeFlareSent;
    public GameObject gameIntroProgressHolder;
    public Transform gameIntroHolder;
    public CountdownAnim countdownAnim;
    private bool gameOutro;
    private float gameOutroTimer = 3.99f;
    public GameObject gameOutroWin;
    public GameObject gameOutroLose;
    public Transform leftPaneHolder;
    public GameObject pauseButton;
    public Fader fadeWhite;
    public Fader fadeBlack;
    public FeatManager featManager;
    public GameObject tutorialDisplayHolder;
    public GameObject tutorialStartHolder;
    public GameObject tutorialEndHolder;
    public GameObject tutorialRetryHolder;
    private GameObject tutorialExtraGraphics;
    public GameObject tutTextOverlay;
    public TextMesh tutIntroText;
    public TextMesh tutGoalText;
    public TextMesh tutRetryText;
    public TextMesh tutSuccessText;
    /// <summary>
    /// Set when GameNumber is exactly 3. It hides the pause button during the script and routes the
    /// end of the set to "Menu Progress Intro" instead of "Menu Tutorial".
    /// </summary>
    private bool isStartupTutorial;
    /// <summary>
    /// The column of blocks in order. Index 0 is the first block sent and gets null as its
    /// neighbour in moveBlocks, and each later block stacks on or falls toward the block before it.
    /// Every send appends here, and clearDeletedBlocks removes entries flagged deleteMe.
    /// </summary>
    public System.Collections.Generic.List<BlockClass> blockArray = new System.Collections.Generic.List<BlockClass>();
    public System.Collections.Generic.List<BlockClass> blockReserves = new System.Collections.Generic.List<BlockClass>();

    public void clearEverything()
    {
    }

    public void clearAlerts()
    {
        // Resets the alert display when alerts are on. It runs on the first timed frame, at the
        // intro and outro, and on each new color.
        if (useGraphicAlerts)
            graphicGameAlerts.ClearAlertLevel();
    }

    public void Start()
    {
        // Sets the mode flags before anything else reads them. For tutorials this also loads the
        // script and pauses the game.
        SetGameTypeFromPrefs();
        // Registers with the Messenger for the "blocks" channel. The _BlocksExploded, _BlocksFused
        // and _BlocksNewColor handlers below take the matching message types.
        Messenger.instance.Listen("blocks", this);
        // Replaces any inspector assignment with the FeatManager found in the scene. Feats and the
        // tutorial start call AchieveFeat on it.
        featManager = (FeatManager)GameObject.FindObjectOfType(typeof(FeatManager));
        // Matches the hype level of 1 that initialize resets bgHypeLevel to.
        new MessageBGHypeLevel(1);
    }

    public void InitBlockReserves()
    {
    }

    public BlockClass TakeReserveBlock()
    {
        // Each call instantiates a fresh block from blockPrefab at dropHeight, and
        // ReturnReserveBlock destroys it again. blockReserves is not used by either method.
        BlockClass block = null;
        block = (BlockClass)((Transform)Instantiate(blockPrefab, new Vector3(transform.localPosition.x, dropHeight,
            transform.localPosition.z), Quaternion.identity)).GetComponent(typeof(BlockClass));
        return block;
    }

    public void ReturnReserveBlock(BlockClass b)
    {
        // Destroys the whole block GameObject. The caller must already have taken the block out of
        // blockArray.
        Destroy(b.gameObject);
    }

    public void initialize()
    {
        // Set first, so Update never calls this again, even if a later step throws.
        initialized = true;
        clearAlerts();
        clearIndicators();
        updateCounterTexts();
        didSurvive = false;
        pauseMenuArcade.SetActive(false);
        tutManager.gameObject.SetActive(false);
        countdownHolder.gameObject.SetActive(false);
        if (gameIntroHolder != null)
            gameIntroHolder.gameObject.SetActive(false);
        gamePaused = false;
        bgHypeLevel = 1;
        bgHypeFlareSent = false;
        // Reserves are not prepared in advance: TakeReserveBlock instantiates each block when it
        // is needed.
        InitBlockReserves();
        if (arcadeType)
        {
            // The speed class was written by SetGameTypeFromPrefs from GameNumber. For example,
            // GameNumber 1.3 stores 3, which picks speedAdept (120).
            arcadeSpeedClass = PlayerPrefs.GetInt("ArcadeSpeedClass");
            fallSpeed = 0;
            // 100 stays as the fall speed when the stored class lies outside 0 to 7.
            fallSpeed = 100;
            print("arcade speed is set to " + arcadeSpeedClass);
            switch ((int) arcadeSpeedClass)
            {
                case 0:
                    fallSpeed = speedStasis;
                    break;
                case 1:
                    fallSpeed = speedSlow;
                    break;
                case 2:
                    fallSpeed = speedNormal;
                    break;
                case 3:
                    fallSpeed = speedAdept;
                    break;
                case 4:
                    fallSpeed = speedFury;
                    break;
                case 5:
                    fallSpeed = speedGentleRain;
                    break;
                case 6:
                    fallSpeed = speedReflex;
                    break;
                case 7:
                    fallSpeed = speedMachine;
                    break;
            }

            updateCounterTexts();
            // Only arcade runs, endless included, get the countdown intro. Other modes start at
            // once or wait on the tutorial start button.
            StartGameIntro();
        }

        if (puzzleType)
            fallSpeed = speedFury;
        if (doubleType)
        {
            doubleSpeedClass = PlayerPrefs.GetFloat("DoubleSpeedClass");
            // Double and dig modes take their per-second fall speed straight from a float
            // preference plus 0.1, so a stored 0 still moves blocks.
            fallSpeed = doubleSpeedClass + 0.1f;
        }

        if (digType)
        {
            digSpeedClass = PlayerPrefs.GetFloat("DigSpeedClass");
            fallSpeed = digSpeedClass + 0.1f;
        }

        if (stasisType)
        {
            // Entering any tutorial grants this feat, and the current script seeds the fallen
            // blocks and preview colors before play is paused for the start button.
            featManager.AchieveFeat("arcade_F_tut");
            tutManager.gameObject.SetActive(true);
            initFromScript(tutManager.GetCurrentScript());
            gamePaused = true;
        }

        // Collapse runs five times faster than the fall, with a floor of 1000. For example, Fury
        // 190 gives 950, which is raised to 1000, and Machine 400 gives 2000.
        collapseSpeed = fallSpeed * 5f;
        if (collapseSpeed < 1000)
            collapseSpeed = 1000f;
        score = 0;
        scoreText.text = "0";
        // Read after the mode setup, so only the pause button and the listed elements are hidden
        // here. The score, counters, alerts and countdown check this flag when they update.
        devHideInterface = PlayerPrefs.GetInt("dev_hide_interface", 0) == 1;
        if (devHideInterface)
        {
            pauseButton.GetComponent<Renderer>().enabled = false;
            for (int i = 0; i < devHideInterfaceElements.Length; i++)
            {
                devHideInterfaceElements[i].SetActive(false);
            }
        }
    }

    public void PauseGame()
    {
        // Only this method sets currentMenu, so ShowCustomizeMenu and HideCustomizeMenu need a
        // PauseGame first.
        currentMenu = pauseMenuArcade;
        activeGameObject.SetActive(false);
        currentMenu.SetActive(true);
        // The feats panel is kept only for arcade runs, endless included.
        if (!arcadeType)
            pauseMenuFeatsHolder.SetActive(false);
        tutorialDisplayHolder.SetActive(false);
        gamePaused = true;
    }

    public void ResumeGame()
    {
        // Restores the play area and tutorial text hidden by PauseGame. The intro, outro and
        // tutorial pause states are not touched here.
        activeGameObject.SetActive(true);
        tutorialDisplayHolder.SetActive(true);
        pauseMenuArcade.SetActive(false);
        gamePaused = false;
    }

    public void ShowCustomizeMenu()
    {
        // Swaps the pause menu saved by PauseGame for the customize menu. HideCustomizeMenu
        // reverses the swap.
        currentMenu.SetActive(false);
        customizeMenu.SetActive(true);
    }

    public void HideCustomizeMenu()
    {
        currentMenu.SetActive(true);
        customizeMenu.SetActive(false);
    }

    public void startGame()
    {
        SetGameTypeFromPrefs();
        // Start runs SetGameTypeFromPrefs again and registers with Messenger again. initialized is
        // not cleared, so initialize does not rerun.
        Start();
        pauseMenuArcade.SetActive(false);
        gamePaused = false;
    }

    public void SetGameTypeFromPrefs()
    {
        arcadeType = false;
        stasisType = false;
        puzzleType = false;
        endlessType = false;
        practiceType = false;
        // GameNumber encodes the mode in its whole part and the variant in its tenths. The bands
        // are 1.x timed arcade, 2.x puzzle, 3.x tutorial, 4.x endless arcade and 5.x practice. A
        // value outside 1 to 6 leaves the five flags false.
        float gameNum = PlayerPrefs.GetFloat("GameNumber");
        if (!(gameNum < 1) && !(gameNum >= 2))
        {
            arcadeType = true;
            Debug.Log("Game Number is " + gameNum);
            int speedClass1;
            speedClass1 = 0;
            // Tenths become the speed class. For example, 1.4 gives 14 - 10 = 4, which is Fury.
            // Rounding absorbs float error such as 13.999.
            speedClass1 = Mathf.RoundToInt((gameNum * 10) - 10);
            Debug.Log("Speed Class is " + speedClass1);
            PlayerPrefs.SetInt("ArcadeSpeedClass", speedClass1);
            countersDisplay.SetActive(true);
        }
        else if (!(gameNum < 2) && !(gameNum >= 3))
        {
            puzzleType = true;
            timerLabel.text = "moves";
            // The puzzle variant is matched by exact float equality with the literals 2.1, 2.2 and
            // 2.3. Each variant allows 150 sends and raises the number of preview colors from 4 to
            // 6.
            if (gameNum == 2.1f)
            {
                blockSendLimited = true;
                blockSendLimit = 150;
                previews.SetColorLimit(blockSendLimit);
                previews.SetNumColors(4);
            }

            if (gameNum == 2.2f)
            {
                blockSendLimited = true;
                blockSendLimit = 150;
                previews.SetColorLimit(blockSendLimit);
                previews.SetNumColors(5);
            }

            if (gameNum == 2.3f)
            {
                blockSendLimited = true;
                blockSendLimit = 150;
                previews.SetColorLimit(blockSendLimit);
                previews.SetNumColors(6);
            }
        }
        else if (!(gameNum < 3) && !(gameNum >= 4))
        {
            stasisType = true;
            if (gameNum == 3f)
            {
                Debug.Log("isStartupTutorial");
                isStartupTutorial = true;
            }

            Debug.Log("doingTutorial is " + PlayerPrefs.GetInt("doingTutorial"));
            // A tutorial already in progress resumes from the state saved by tutManager. Otherwise
            // the tenths digit picks the script set, so 3.4 opens set 4.
            if (PlayerPrefs.GetInt("doingTutorial") == 1)
            {
                tutManager.InitFromPrefs();
            }
            else
            {
                if (gameNum == 3f)
                    tutManager.GoToSet(0);
                else if (gameNum == 3.1f)
                    tutManager.GoToSet(1);
                else if (gameNum == 3.2f)
                    tutManager.GoToSet(2);
                else if (gameNum == 3.3f)
                    tutManager.GoToSet(3);
                else if (gameNum == 3.4f)
                    tutManager.GoToSet(4);
                else if (gameNum == 3.5f)
                    tutManager.GoToSet(5);
                else if (gameNum == 3.6f)
                    tutManager.GoToSet(6);
                else if (gameNum == 3.7f)
                    tutManager.GoToSet(7);
                else if (gameNum == 3.8f)
                    tutManager.GoToSet(8);
                else if (gameNum == 3.9f)
                    tutManager.GoToSet(9);
            }

            // Runs during Start, so the tutorial text, visibility toggles and pause are in place
            // before initialize seeds the fallen blocks.
            InitFromTutorialScript();
        }
        else if (!(gameNum < 4) && !(gameNum >= 5))
        {
            arcadeType = true;
            endlessType = true;
            Debug.Log("Game Number is " + gameNum);
            int speedClass;
            speedClass = 0;
            // Same tenths encoding as timed arcade, shifted by 40. For example, 4.2 gives speed
            // class 2 (Normal) and starts the survival level at 2-1.
            speedClass = Mathf.RoundToInt((gameNum * 10) - 40);
            Debug.Log("Speed Class is " + speedClass + "from " + ((gameNum * 10) - 40));
            PlayerPrefs.SetInt("ArcadeSpeedClass", speedClass);
            endlessSubLevel = 1;
            if (gameNum == 4.1f)
                endlessLevel = 1;
            else if (gameNum == 4.2f)
                endlessLevel = 2;
            else if (gameNum == 4.3f)
                endlessLevel = 3;
            else if (gameNum == 4.4f)
                endlessLevel = 4;
            else if (gameNum == 4.5f)
                endlessLevel = 5;
        }
        else if (!(gameNum < 5) && !(gameNum >= 6))
        {
            puzzleType = true;
            practiceType = true;
            // Practice uses four preview colors and hides the stats panel. Its end is judged by
            // checkPracticeEnd rather than checkPuzzleEnd.
            previews.SetNumColors(4);
            statsDisplay.SetActive(false);
        }
    }

    public void initFromScript(TutorialScript s)
    {
        Debug.Log("initFromScript()");
        tutorialRetryHolder.SetActive(false);
        tutorialEndHolder.SetActive(false);
        // Tutorials always limit sends, using the count that the script supplies.
        blockSendLimited = true;
        blockSendLimit = s.GetBlockSendLimit();
        int index = 0;
        int[] fallenColors = s.fallenColors;
        // Each listed color becomes a block that drops onto the previous one. The list order
        // therefore builds the starting pile from the bottom up.
        for (int count = fallenColors.Length; index < count; index++)
            sendFallenBlock(fallenColors[index]);

        previews.setColorList(s.previewColors);
    }

    public void InitFromTutorialScript()
    {
        Debug.Log("initFromTUTORIALScript: set " + tutManager.GetSetNum() + ", script: " + tutManager.GetScriptNum());
        TutorialScript s = tutManager.GetCurrentScript();
        // The previous script's extra graphics are hidden and forgotten, and the new ones stay
        // hidden until TutorialStartPressed shows them.
        if (tutorialExtraGraphics != null)
        {
            tutorialExtraGraphics.SetActive(false);
            tutorialExtraGraphics = null;
        }

        if (s.extraGraphics != null)
        {
            tutorialExtraGraphics = s.extraGraphics;
            tutorialExtraGraphics.SetActive(false);
        }

        tutGoalText.gameObject.SetActive(false);
        tutGoalText.text = s.onScreenText;
        // Only the Y of the goal text moves to the script's value. X and Z are kept.
        tutGoalText.gameObject.transform.localPosition = new Vector3(tutGoalText.gameObject.transform.localPosition.x,
            s.onScreenTextY, tutGoalText.gameObject.transform.localPosition.z);
        tutIntroText.text = s.startText;
        tutRetryText.text = s.failMessage;
        tutSuccessText.text = s.succeedMessage;
        // Each script decides which parts of the interface are shown: previews, stats, timer and
        // alerts.
        previews.gameObject.SetActive(s.showPreviews);
        statsDisplay.SetActive(s.showStats);
        timerHolder.SetActive(s.showTimer);
        graphicGameAlerts.gameObject.SetActive(s.showGraphicAlerts);
        tutorialStartHolder.SetActive(true);
        if (isStartupTutorial)
            pauseButton.SetActive(false);
        // Play stays frozen until the start button calls TutorialStartPressed.
        gamePaused = true;
    }

    public void TutorialStartPressed()
    {
        Debug.Log("tutorial start pressed");
        // Unpauses play and swaps the start panel for the goal text and any extra graphics.
        gamePaused = false;
        tutorialStartHolder.SetActive(false);
        tutGoalText.gameObject.SetActive(true);
        if (tutorialExtraGraphics != null)
            tutorialExtraGraphics.SetActive(true);
    }

    public void TutorialEndPressed()
    {
        Debug.Log("tutorial end pressed");
        // Moves to the next script of the set, or leaves the set when none is left.
        NextScene();
    }

    public void TutorialRetryPressed()
    {
        Debug.Log("TutorialRetryPressed");
        // Resets the current script before reloading the Game scene, unlike
        // TutorialRetryLastPressed, which reloads without a reset.
        tutManager.ResetScript();
        Application.LoadLevel("Game");
    }

    public void TutorialRetryLastPressed()
    {
        Debug.Log("TutorialRetryPostGamePressed");
        Application.LoadLevel("Game");
    }

    public void HandleTutorialEnd()
    {
        // Freezes the board before the verdict, and hides the goal text, extra graphics and pause
        // button.
        gamePaused = true;
        tutGoalText.gameObject.SetActive(false);
        if (tutorialExtraGraphics != null)
            tutorialExtraGraphics.SetActive(false);
        pauseButton.SetActive(false);
        Debug.Log("HandleTutorialEnd");
        TutorialScript s = tutManager.GetCurrentScript();
        Debug.Log("Score: " + score + ", TutScore: " + s.minScore);
        // Success needs every minimum met and no more than maxBlocksLeft blocks on the board. One
        // miss shows the retry panel instead of the end panel.
        bool fSuccess = true;
        if (score < s.minScore)
            fSuccess = false;
        if (count4x < s.min4x)
            fSuccess = false;
        if (count5x < s.min5x)
            fSuccess = false;
        if (countAC < s.minAC)
            fSuccess = false;
        if (countM < s.minM)
            fSuccess = false;
        if (countSM < s.minSM)
            fSuccess = false;
        if (blockArray.Count > s.maxBlocksLeft)
            fSuccess = false;
        if (fSuccess)
            tutorialEndHolder.SetActive(true);
        else
        {
            new MessagePlaySound("sfx_gameLost");
            tutorialRetryHolder.SetActive(true);
        }
    }

    public void StartGameOutro()
    {
        // Setting gameOutroPaused stops the timer, sends and input in Update from the next frame
        // on. Only UpdateGameOutro keeps running.
        gameOutroPaused = true;
        gameOutro = true;
        graphicGameAlerts.gameObject.SetActive(false);
        countdownHolder.gameObject.SetActive(false);
        finishUpWarning.gameObject.SetActive(false);
        clearAlerts();
        if (didSurvive)
        {
            // A win lasts 3.3 seconds with a white fade and the win panel. A loss lasts 2 seconds
            // with a screen shake and the lose panel. The panels stay hidden when devHideInterface
            // is on.
            gameOutroTimer = 3.3f;
            fadeWhite.gameObject.SetActive(true);
            fadeWhite.StartFade(2.8f, 0.2f, 0f, 1f);
            if (!devHideInterface)
                gameOutroWin.SetActive(true);
            new MessagePlaySound("sfx_gameWon");
        }
        else
        {
            gameOutroTimer = 2f;
            if (!devHideInterface)
                gameOutroLose.SetActive(true);
            new MessagePlaySound("sfx_gameLost");
            ShakeScreen(10f, 1f);
        }

        for (int i = 0; i < blockArray.Count; i++)
        {
            BlockClass block = blockArray[i];
            // On a loss each block starts a random spin of one to three units around Z. On a win
            // each block explodes.
            if (!didSurvive)
                iTween.RotateBy(block.gameObject, new Vector3(0, 0, 1), Random.Range(1f, 3f));
            else
                block.explodeSelf();
        }
    }

    public void UpdateGameOutro()
    {
        // When the timer reaches zero the results scene is requested. The block animation below
        // still runs that frame.
        gameOutroTimer -= Time.deltaTime;
        if (gameOutroTimer <= 0)
            NextScene();
        for (int i = 0; i < blockArray.Count; i++)
        {
            BlockClass block = blockArray[i];
            if (!didSurvive)
                block.transform.position = block.transform.position + Vector3.down * 1000f * Time.deltaTime * (2 - i * 0.1f);
            else
                block.transform.position = block.transform.position + Vector3.down * 1000f * Time.deltaTime;
        }
    }

    public void StartGameIntro()
    {
        // Scenes without an intro holder skip the intro, and play starts at once.
        if (gameIntroHolder == null)
            return;
        clearAlerts();
        gameIntro = true;
        gameIntroPaused = true;
        gameIntroState = 0;
        gameIntroHolder.gameObject.SetActive(true);
        // Shows the progress panel until GameIntroStartButtonPressed hides it and starts the
        // countdown animation.
        gameIntroProgressHolder.SetActive(true);
    }

    public void GameIntroStartButtonPressed()
    {
        gameIntroProgressHolder.SetActive(false);
        waitForGameIntroStartButton = false;
        countdownAnim.StartAnim();
    }

    public void UpdateGameIntro()
    {
        if (!gameIntro)
            return;
        if (waitForGameIntroStartButton)
            return;
        // Once the countdown animation ends, play resumes, but the holder stays on screen while
        // the steps below move it.
        if (countdownAnim.AnimFinished())
        {
            gameIntroState = 3;
            gameIntroPaused = false;
        }

        if (gameIntroState == 3)
        {
            if (arcadeType)
                featManager.AchieveFeat("arcade_F_playonce");
            gameIntroPaused = false;
            // Finds the lowest block Y, starting from a cap of 5000 and truncating to an int. An
            // empty board leaves 5000, so the holder does not move.
            int lowestPos = 5000;
            int yAddition = 0;
            for (int i = 0; i < blockArray.Count; i++)
            {
                BlockClass b = blockArray[i];
                if (!(b.transform.localPosition.y >= lowestPos))
                    lowestPos = (int) b.transform.localPosition.y;
            }

            lowestPos -= yAddition;
            // The holder is never left above the lowest block, so it sinks with the pile as the
            // pile falls.
            if (!(gameIntroHolder.localPosition.y <= lowestPos))
            {
                Vector3 introPos = gameIntroHolder.localPosition;
                introPos.y = lowestPos;
                gameIntroHolder.localPosition = introPos;
            }

            // Once the holder drops below -600 it is hidden and the intro ends.
            if (!(gameIntroHolder.localPosition.y >= -600))
            {
                gameIntroHolder.gameObject.SetActive(false);
                gameIntro = false;
            }
        }
    }

    public void Update()
    {
        // Runs the one-time setup on the first frame, after every Start has run.
        if (!initialized)
            initialize();
        // The return key toggles pause, which stops everything below, input included.
        if (Input.GetKeyUp("return"))
            gamePaused = !gamePaused;
        if (gamePaused)
            return;
        UpdateGameIntro();
        if (gameIntroPaused)
            return;
        // The outro only starts in arcade runs. In other modes gameOutro stays false.
        if (arcadeType && gameOutro)
            UpdateGameOutro();
        if (gameOutroPaused)
            return;
        handleTimer();
        // Stasis and puzzle boards refill to ten blocks every frame. Timed modes send on a timer
        // and stop sending in overtime.
        if (stasisType || puzzleType)
            sendStasisBlocks();
        else if (!isOvertime)
        {
            sendTimer -= Time.deltaTime;
            // A send happens when sendTimer runs out, when the top block has fallen clear of the
            // drop zone, or when the board is empty. For example, with dropHeight 500, a 100-high
            // top block and sendBuffer 40, the top block's maxY must be below 410.
            if (sendTimer <= 0 || (blockArray.Count > 0 &&
                                   blockArray[blockArray.Count - 1].maxY() < dropHeight -
                                   (blockArray[blockArray.Count - 1].getHeight() / 2 + sendBuffer)) ||
                (blockArray.Count == 0))
            {
                // maxBlocks caps every trigger. On a full board sendTimer is not reset, so a send
                // happens as soon as a slot frees.
                if (!(blockArray.Count >= maxBlocks))
                {
                    sendNewBlock();
                    sendTimer = sendInterval;
                }
            }
        }

        // Blocks move before the deleted ones are removed, then the displayed score catches up.
        moveBlocks(Time.deltaTime);
        clearDeletedBlocks();
        animateScore();
        bool moveDown = Input.GetKeyDown("down") || Input.GetButtonDown("DPDown") || Input.GetAxis("Vertical") == -1;
        bool moveUp = Input.GetKeyDown("up") || Input.GetButtonDown("DPUp") || Input.GetAxis("Vertical") == 1;
        // The condition holds when down is pressed, or when up is pressed and the list has blocks.
        if (blockArray.Count > 0 && moveUp != false || moveDown)
        {
            int dir = 1;
            if (moveDown)
                dir = -1;
            else if (moveUp)
                dir = 1;
            // p is the last selected index, or 0 when nothing is selected. The walk starts at p
            // itself and steps one index at a time in the pressed direction. It stops at the first
            // block whose canSelect() is true, or when p leaves the list.
            int p = 0;
            for (int i = 0; i < blockArray.Count; i++)
            {
                if (blockArray[i].getSelected())
                    p = i;
            }

            int iter = blockArray.Count;
            for (bool found = false; iter > 0 && !found; iter--)
            {
                if (blockArray[p].canSelect())
                {
                    deselectBlocks();
                    blockArray[p].selectPropagated(true);
                    found = true;
                }

                p += dir;
                if (p < 0)
                    iter = 0;
                else if (p > blockArray.Count - 1)
                    iter = 0;
            }
        }

        // Space, left arrow or the Jump button press the current selection.
        if (Input.GetKeyDown("space") || Input.GetKeyDown("left") || Input.GetButtonDown("Jump"))
            clickSelectedBlock();
        // A full board ends the game at once. Tutorials and puzzles instead end when their own end
        // checks are met.
        if (checkForFullBoard())
            GameOver();
        if (practiceType)
            checkPracticeEnd();
        else if (puzzleType || stasisType)
            checkPuzzleEnd();
        updateEndless();
    }

    public void updateEndless()
    {
    }

    public void handleTimer()
    {
        // gameTimeRemaining is the whole number of elapsed seconds. The endless display shows it.
        gameTime += Time.deltaTime;
        int gameTimeRemaining;
        gameTimeRemaining = 0;
        gameTimeRemaining = (int) gameTime;
        if (!(alertTimer <= 0))
        {
            alertTimer -= Time.deltaTime;
            if (!(alertTimer >= 0))
            {
                alertTimer = 0;
                clearAlerts();
            }
        }

        if (arcadeType)
        {
            // Each hype level is set and announced once, because the checks require the current
            // level to be lower.
            if (gameTime > 30 && bgHypeLevel < 2)
            {
                bgHypeLevel = 2;
                new MessageBGHypeLevel(bgHypeLevel);
            }

            if (gameTime > 60 && bgHypeLevel < 3)
            {
                bgHypeLevel = 3;
                new MessageBGHypeLevel(bgHypeLevel);
            }

            // Each warning fires once per session, as the clock crosses 60, 10 and 0 seconds left.
            // The fired flags are public fields and are not reset by this class.
            if (!oneMinuteWarningFired && gameTimeLeft <= 60)
            {
                oneMinuteWarning.Fire();
                oneMinuteWarningFired = true;
            }

            if (!tenSecondsWarningFired && gameTimeLeft <= 10)
            {
                tenSecondsWarning.Fire();
                tenSecondsWarningFired = true;
            }

            if (!finishUpWarningFired && gameTimeLeft <= 0)
            {
                finishUpWarning.Fire();
                finishUpWarningFired = true;
            }
        }

        // Puzzle and tutorial modes show the previews' remaining colors in the timer slot, which
        // is labelled "moves" for puzzles.
        if (stasisType || puzzleType)
            timerText.text = string.Empty + previews.colorsLeft();
        else
        {
            if ((bool) timerText && !endlessType)
            {
                // The buffer turns frame time into whole-second steps. Each time it passes one
                // second, one second is subtracted from it and the clock loses a second.
                gameTimeBuffer += Time.deltaTime;
                if (!(gameTimeBuffer <= 1))
                {
                    gameTimeBuffer -= 1;
                    gameTimeLeft--;
                }

                int countDown = gameTimeLeft;
                // For example, 125 seconds shows "2:05". Below a minute the prefix "0:" is dropped
                // and seconds are not padded, so 45 shows "45".
                string prefix = (countDown / 60).ToString() + ":";
                string suffix = string.Empty;
                if (prefix == "0:")
                {
                    prefix = string.Empty;
                    suffix = (countDown % 60).ToString();
                }
                else
                    suffix = (countDown % 60).ToString("00");

                string result = string.Empty + prefix + suffix;
                // The first time the clock goes negative, overtime starts with five more seconds.
                // When it goes negative again the game is over.
                if (gameTimeLeft < 0)
                {
                    if (!isOvertime)
                        StartOvertime();
                    else
                        GameOver();
                }
                else
                    timerText.text = string.Empty + result;
            }

            if ((bool) timerText && endlessType)
            {
                gameTimeBuffer += Time.deltaTime;
                // Endless mode counts up: the buffer drives level-ups and the display shows
                // elapsed whole seconds.
                CheckEndlessLevelUp();
                timerText.text = string.Empty + gameTimeRemaining;
            }
        }
    }

    public void CheckEndlessLevelUp()
    {
        // Every 20 seconds the sublevel rises and fallSpeed gains 20. Collapse speed only follows
        // when five times the new fall speed is higher. After sublevel 5 the level rolls over, so
        // 1-5 goes to 2-1.
        if (!(gameTimeBuffer <= 20))
        {
            endlessSubLevel++;
            gameTimeBuffer = 0;
            fallSpeed = fallSpeed + 20;
            float newCollapseSpeed = fallSpeed * 5;
            if (!(newCollapseSpeed <= collapseSpeed))
                collapseSpeed = newCollapseSpeed;
            if (endlessSubLevel > 5)
            {
                endlessLevel++;
                endlessSubLevel = 1;
            }
        }
    }

    public void GameOver()
    {
        // Results are saved before any branch, so tutorials, puzzles and arcade runs all write
        // their post-game values.
        updatePrefs();
        if (stasisType)
            HandleTutorialEnd();
        else if (!arcadeType)
            NextScene();
        else
            StartGameOutro();
    }

    public void RetryFromMenu()
    {
        Debug.Log("RetryFromMenu");
        // The communicator, when present, decides between an interstitial scene and "Game".
        // Without it the Game scene reloads directly.
        InterSceneCommunicator isc = (InterSceneCommunicator) GameObject.FindObjectOfType(typeof(InterSceneCommunicator));
        if (((bool) isc))
            isc.LoadInterstitialSceneOr("Game");
        else
            Application.LoadLevel("Game");
    }

    public void GameOverFromMenu()
    {
        // Leaving practice returns to the tutorial menu without saving anything.
        if (practiceType)
            Application.LoadLevel("Menu Tutorial");
        else
        {
            // Arcade and puzzle runs save their results before going to the results scene. Other
            // modes skip saving.
            if (arcadeType)
                updatePrefs();
            else if (puzzleType)
                updatePrefs();
            else if (stasisType)
            {
                Debug.Log("GAME OVER FROM MENU");
                // Quitting a tutorial closes the set and returns to the startup or tutorial menu,
                // without the verdict that GameOver would give.
                tutManager.EndSet();
                if (isStartupTutorial)
                    Application.LoadLevel("Menu Progress Intro");
                else
                    Application.LoadLevel("Menu Tutorial");
                return;
            }

            NextScene();
        }
    }

    public void NextScene()
    {
        Debug.Log("NextScene");
        // Endless is checked before arcade because endless runs also set arcadeType. Practice also
        // sets puzzleType and is checked first for the same reason.
        if (endlessType && arcadeType)
            Application.LoadLevel("Endless Results");
        else if (arcadeType)
            Application.LoadLevel("Arcade Results");
        else if (practiceType)
            Application.LoadLevel("Game");
        else if (puzzleType)
            Application.LoadLevel("Puzzle Results");
        else if (stasisType)
        {
            Debug.Log("NextScene stasistype");
            // Within a tutorial set, each finished script reloads the Game scene with the next
            // one. After the last script the set is closed.
            if (tutManager.HasNextScript())
            {
                Debug.Log("NextScene next script");
                tutManager.NextScript();
                Application.LoadLevel("Game");
            }
            else
            {
                Debug.Log("NextScene end script set");
                tutManager.EndSet();
                if (isStartupTutorial)
                    Application.LoadLevel("Menu Progress Intro");
                else
                    Application.LoadLevel("Menu Tutorial");
            }
        }
    }

    public void StartOvertime()
    {
        isOvertime = true;
        // Gives five seconds of overtime and counts the run as survived from this point.
        gameTimeLeft = 5;
        didSurvive = true;
    }

    public void ClickDownAtY(float yVal)
    {
        Debug.Log("ClickDownAtY GamePaused is " + gamePaused);
        if (gamePaused)
            return;
        print("ClickDownAtY " + yVal);
        BlockClass closestBlock = null;
        // Picks the clickable block nearest to yVal on the Y axis, and only if it lies less than
        // 100 units away. A block that is nearest but 100 or more away leaves closestBlock null.
        float minDist = 100000;
        float closeBuffer = 100000;
        foreach (BlockClass b in blockArray)
        {
            closeBuffer = Mathf.Abs(yVal - b.transform.localPosition.y);
            if (b.Clickable() && !(closeBuffer >= minDist))
            {
                minDist = closeBuffer;
                if (!(minDist >= 100))
                {
                    closestBlock = b;
                }
            }
        }

        if (closestBlock != null)
            closestBlock.OnClickDown();
    }

    public void ClickUpAtY(float yVal)
    {
    }

    public void clickSelectedBlock()
    {
        // Takes the last selected block that has no parent. A propagated selection is therefore
        // pressed through its root block.
        int p = -1;
        {
            for (int i = 0; i < blockArray.Count; i++) {
                if (blockArray[i].getSelected() && blockArray[i].getParent() == null)
                    p = i;
            }
        }

        if (p > -1)
        {
            blockArray[p].wasPressed();
            clearDeletedBlocks();
            bool found = true;
            {
                for (int i = 0; i < blockArray.Count; i++) {
                    if (blockArray[i].getSelected())
                        found = false;
                }
            }

            // If pressing cleared every selection, the block now at index p is selected. That may
            // be a different block once removals have shifted the list.
            if (found && p < blockArray.Count)
                blockArray[p].selectPropagated(true);
        }
    }

    public void deselectBlocks()
    {
        for (int i = 0; i < blockArray.Count; i++)
            blockArray[i].selectSelf(false);
    }

    public void OnMouseDown()
    {
    }

    public void sendNewBlock()
    {
        BlockClass newBlock = null;
        newBlock = TakeReserveBlock();
        // Placed at dropHeight above this object's X and Z and parented under the play area, so
        // hiding activeGameObject hides the blocks too.
        newBlock.gameObject.transform.position = new Vector3(transform.localPosition.x, dropHeight,
            transform.localPosition.z);
        newBlock.gameObject.transform.parent = activeGameObject.transform;
        blockArray.Add(newBlock);
        blockArray[blockArray.Count - 1].setPreviews(previews);
    }

    public void sendFallenBlock(int bColor)
    {
        BlockClass newBlock = null;
        // The block below is captured before the append, so dropToNextBlock lands the new block on
        // the previous top of the pile.
        BlockClass lastBlock = null;
        if (blockArray.Count > 0)
            lastBlock = blockArray[blockArray.Count - 1];
        newBlock = TakeReserveBlock();
        newBlock.gameObject.transform.position = new Vector3(transform.localPosition.x, dropHeight,
            transform.localPosition.z);
        blockArray.Add(newBlock);
        blockArray[blockArray.Count - 1].setPreviews(previews);
        newBlock.inStasis = false;
        newBlock.setColor(bColor);
        newBlock.dropToNextBlock(lastBlock);
        newBlock.gameObject.transform.parent = activeGameObject.transform;
    }

    public void sendStasisBlocks()
    {
        Debug.Log("SendStasisBlocks");
        // Stasis boards always hold ten blocks with 20-unit gaps. Because maxBlocks is set to 10,
        // idealMinY works out as globalFloor minus one block height and one gap.
        int buffer = 20;
        maxBlocks = 10;
        int blockH = BlockClass.gBlockHeight + buffer;
        float idealMinY = BlockClass.globalFloor + blockH * (9 - maxBlocks);
        Debug.Log("blockArray count is " + blockArray.Count);
        if (blockSendLimited)
            Debug.Log("blocksendlimit is " + blockSendLimit);
        while (blockArray.Count < maxBlocks)
        {
            if (blockSendLimited)
            {
                // With a send limit, each new block uses one unit. At zero the refill returns, and
                // the board stays short of ten.
                if (blockSendLimit == 0)
                    return;
                blockSendLimit--;
            }

            Debug.Log("sending stasis block");
            BlockClass newBlock = null;
            newBlock = (BlockClass) ((Transform) Instantiate(blockPrefab, new Vector3(transform.position.x,
                dropHeight, transform.position.z - 1), Quaternion.identity)).GetComponent(typeof(BlockClass));
            newBlock.gameObject.transform.parent = activeGameObject.transform;
            newBlock.inStasis = true;
            blockArray.Add(newBlock);
            blockArray[blockArray.Count - 1].setPreviews(previews);
            // The first block goes to idealMinY. Each later block goes 20 units above the top of
            // the block before it.
            if (blockArray.Count == 1)
                newBlock.moveToMinY(idealMinY);
            else
                newBlock.moveToMinY(blockArray[blockArray.Count - 2].maxY() + (buffer));
        }
    }

    public void sendPuzzleBlocks()
    {
        Debug.Log("SendPuzzleBlocks");
        int buffer = 20;
        // The refill runs only when the pile is settled. Every block must have no parentBlock and
        // a color other than 0, and must be stationary. The bottom block must reach the floor, and
        // every neighbour pair must be exactly 20 units apart.
        bool pileFinished = true;
        foreach (BlockClass block in blockArray)
        {
            if (block.parentBlock != null || block.getColor() == 0)
                pileFinished = false;
            if (!block.stationary)
                pileFinished = false;
        }

        if (blockArray.Count > 0 && !(blockArray[0].minY() <= BlockClass.globalFloor))
            pileFinished = false;
        {
            for (int i = 1; i < blockArray.Count; i++) {
                if (blockArray[i].minY() != blockArray[i - 1].maxY() + buffer)
                    pileFinished = false;
            }
        }

        if (!pileFinished)
            return;
        while (blockArray.Count < maxBlocks)
        {
            BlockClass newBlock = null;
            newBlock = (BlockClass) ((Transform) Instantiate(blockPrefab, new Vector3(transform.position.x,
                dropHeight, transform.position.z - 1), Quaternion.identity)).GetComponent(typeof(BlockClass));
            blockArray.Add(newBlock);
            blockArray[blockArray.Count - 1].setPreviews(previews);
            // The rebuilt pile starts at globalFloor and keeps the same 20-unit spacing.
            if (blockArray.Count == 1)
                newBlock.moveToMinY(BlockClass.globalFloor);
            else
                newBlock.moveToMinY(blockArray[blockArray.Count - 2].maxY() + (buffer));
        }
    }

    public void moveBlocks(float deltaTime)
    {
        if (blockArray.Count == 0)
            return;
        // Distances are scaled by the frame time here, so the block methods receive per-frame
        // amounts.
        float currCollapseSpeed = collapseSpeed;
        int i;
        if (stasisType || puzzleType)
        {
            // Each block is handed the block before it in the list, and the first block is handed
            // null. Blocks in stasis use stasisFall, the other modes use fallAtSpeed.
            blockArray[0].stasisFall(fallSpeed * deltaTime, currCollapseSpeed * deltaTime, null);
            for (i = 1; i < blockArray.Count; i++)
                blockArray[i].stasisFall(fallSpeed * deltaTime, currCollapseSpeed * deltaTime,
                    (BlockClass) blockArray[i - 1].GetComponent(typeof(BlockClass)));
        }
        else
        {
            blockArray[0].fallAtSpeed(fallSpeed * deltaTime, currCollapseSpeed * deltaTime, null);
            for (i = 1; i < blockArray.Count; i++)
                blockArray[i].fallAtSpeed(fallSpeed * deltaTime, currCollapseSpeed * deltaTime,
                    (BlockClass) blockArray[i - 1].GetComponent(typeof(BlockClass)));
        }
    }

    public void clearDeletedBlocks()
    {
        // Dead-colored neighbours explode first, so they can be flagged and removed in the same
        // pass.
        handleDeadBlocks();
        {
            // Walking backwards keeps the indices below i valid while RemoveAt shortens the list.
            for (int i = blockArray.Count - 1; i >= 0; i--) {
                BlockClass b = blockArray[i];
                if (b.deleteMe)
                {
                    // In dig mode each deleted block that is on the ground scores one point, and
                    // scoreText updates at once.
                    if (digType)
                        if (b.onGround())
                        {
                            score += 1;
                            scoreText.text = string.Empty + score;
                        }

                    blockArray.RemoveAt(i);
                    ReturnReserveBlock(b);
                }
            }
        }
    }

    public void handleDeadBlocks()
    {
        {
            // Checks each adjacent pair. A dead-colored block explodes when its neighbour is not
            // dead and has exploded.
            for (int i = 0; i < blockArray.Count - 1; i++) {
                BlockClass b = blockArray[i];
                BlockClass h = blockArray[i + 1];
                if (b.getColor() == BlockClass.colorDead && h.getColor() != BlockClass.colorDead && h.didExplode())
                    b.explodeSelf();
                if (h.getColor() == BlockClass.colorDead && b.getColor() != BlockClass.colorDead && b.didExplode())
                    h.explodeSelf();
            }
        }
    }

    public void updateRelationShips()
    {
        if (blockArray.Count == 0)
            return;
        // Links the list as a chain in index order. The first block has no parent and the last has
        // no child.
        blockArray[0].parentBlock = null;
        {
            for (int i = 1; i < blockArray.Count; i++) {
                blockArray[i].parentBlock = blockArray[i - 1];
                blockArray[i - 1].childBlock = blockArray[i];
            }
        }

        blockArray[blockArray.Count - 1].childBlock = null;
    }

    public int getTwoStarScore()
    {
        // Score above which arcade awards two stars, by speed class. Any other class returns 0.
        switch ((int) arcadeSpeedClass)
        {
            case 0:
                return 1000;
            case 1:
                return 1500;
            case 2:
                return 2000;
            case 3:
                return 2500;
            case 4:
                return 4500;
            case 5:
                return 6000;
            case 6:
                return 6500;
            case 7:
                return 7000;
        }

        return 0;
    }

    public int getThreeStarScore()
    {
        // Score at or above which arcade awards three stars, by speed class. Any other class
        // returns 0.
        switch ((int) arcadeSpeedClass)
        {
            case 0:
                return 1000;
            case 1:
                return 2500;
            case 2:
                return 3000;
            case 3:
                return 3500;
            case 4:
                return 5500;
            case 5:
                return 7000;
            case 6:
                return 7500;
            case 7:
                return 8000;
        }

        return 0;
    }

    public string getSpeedPrefSuffix()
    {
        // Suffix used for the per-speed arcade record keys. Any other class returns null.
        switch ((int) arcadeSpeedClass)
        {
            case 0:
                return "Stasis";
            case 1:
                return "Slow";
            case 2:
                return "Normal";
            case 3:
                return "Adept";
            case 4:
                return "Fury";
            case 5:
                return "Reflex";
            case 6:
                return "Machine";
            case 7:
                return "GentleRain";
        }

        return null;
    }

    public string getSpeedName(int speed)
    {
        // Display name used in the speed-unlock alert. Any other value returns null.
        switch (speed)
        {
            case 0:
                return "Stasis";
            case 1:
                return "Slow";
            case 2:
                return "Normal";
            case 3:
                return "Adept";
            case 4:
                return "Fury";
            case 5:
                return "Reflex";
            case 6:
                return "Machine";
            case 7:
                return "Gentle Rain";
        }

        return null;
    }

    public void updatePrefs()
    {
        Debug.Log("updatePrefs");
        // Runs shorter than 120 seconds earn no arcade stars and no speed or average-combo feats.
        bool gameWasLongEnough = !(gameTime < 120f);
        AlertManager am = (AlertManager) GameObject.FindObjectOfType(typeof(AlertManager));
        if (!string.IsNullOrEmpty(scorePref))
            PlayerPrefs.SetFloat(scorePref, score);
        starScore = 0;
        if (arcadeType)
        {
            // Arcade stars start at 1 and rise to 2 or 3 by the speed thresholds. A run under 120
            // seconds gets 0.
            starScore = 1f;
            if (score > getTwoStarScore())
                starScore = 2f;
            if (score >= getThreeStarScore())
                starScore = 3f;
            if (!(starScore <= 4f))
                starScore = 4f;
            if (!gameWasLongEnough)
                starScore = 0f;
        }

        if (puzzleType)
        {
            // Puzzle stars scale linearly and are capped at 4. For example, a score of 2250 gives
            // 2.0 stars, and 4500 or more gives 4.
            starScore = score / 4500f * 4f;
            if (!(starScore <= 4f))
                starScore = 4f;
        }

        PlayerPrefs.SetInt("PostGameScore", score);
        PlayerPrefs.SetFloat("PostGameStarScore", starScore);
        PlayerPrefs.SetInt("PostGameAC", countAC);
        PlayerPrefs.SetInt("PostGame4x", count4x);
        PlayerPrefs.SetInt("PostGame5x", count5x);
        PlayerPrefs.SetInt("PostGameM", countM);
        PlayerPrefs.SetInt("PostGameSM", countSM);
        PlayerPrefs.SetInt("PostGameBlocksAt1x", numBlocksAt1x);
        PlayerPrefs.SetInt("PostGameBlocksAt2x", numBlocksAt2x);
        PlayerPrefs.SetInt("PostGameBlocksAt3x", numBlocksAt3x);
        PlayerPrefs.SetInt("PostGameBlocksAt4x", numBlocksAt4x);
        PlayerPrefs.SetInt("PostGameBlocksAt5x", numBlocksAt5x);
        PlayerPrefs.SetInt("PostGameTotalCombos", countTotalCombos);
        PlayerPrefs.SetInt("PostGameBestCombo", bestComboScore);
        PlayerPrefs.SetInt("PostGameTotalTaps", countTaps);
        PlayerPrefs.SetInt("PostGameTotalBlocks", countBlocks);
        PlayerPrefs.SetInt("PostGameTotalSeconds", (int) gameTime);
        float pointsPerBlock = 0f;
        // 155 points over 4 blocks stores 38.75.
        if (countBlocks > 0)
            pointsPerBlock = (float) score / countBlocks;
        PlayerPrefs.SetFloat("PostGamePointsPerBlock", pointsPerBlock);
        float tapsPerSecond = 0f;
        if (!(gameTime <= 0))
            tapsPerSecond = countTaps / gameTime;
        PlayerPrefs.SetFloat("PostGameTapsPerSecond", tapsPerSecond);
        // Integer division, so 1000 points over 3 combos stores 333. With no combos the value from
        // earlier is kept.
        if (countTotalCombos > 0)
            avgComboScore = score / countTotalCombos;
        PlayerPrefs.SetInt("PostGamePointsPerCombo", avgComboScore);
        if (arcadeType && !endlessType)
        {
            if (gameWasLongEnough)
            {
                if (avgComboScore >= 100)
                    featManager.AchieveFeat("arcade_F_avgcombo_lv1");
                if (avgComboScore >= 150)
                    featManager.AchieveFeat("arcade_F_avgcombo_lv2");
                // Speed feats go to every level up to the speed class played. Class 3 earns lv1 to
                // lv3, and class 0 earns none.
                if (!(arcadeSpeedClass < 1))
                    featManager.AchieveFeat("arcade_F_speed_lv1");
                if (!(arcadeSpeedClass < 2))
                    featManager.AchieveFeat("arcade_F_speed_lv2");
                if (!(arcadeSpeedClass < 3))
                    featManager.AchieveFeat("arcade_F_speed_lv3");
                if (!(arcadeSpeedClass < 4))
                    featManager.AchieveFeat("arcade_F_speed_lv4");
                if (!(arcadeSpeedClass < 5))
                    featManager.AchieveFeat("arcade_F_speed_lv5");
                if (!(arcadeSpeedClass < 6))
                    featManager.AchieveFeat("arcade_F_speed_lv6");
                if (!(arcadeSpeedClass < 7))
                    featManager.AchieveFeat("arcade_F_speed_lv7");
            }

            // Each slam level needs all five feat counts above its threshold, so one missing feat
            // blocks every level.
            if (count5x > 3 && count4x > 3 && countAC > 3 && countM > 3 && countSM > 3)
                featManager.AchieveFeat("arcade_F_slam_lv4");
            if (count5x > 2 && count4x > 2 && countAC > 2 && countM > 2 && countSM > 2)
                featManager.AchieveFeat("arcade_F_slam_lv3");
            if (count5x > 1 && count4x > 1 && countAC > 1 && countM > 1 && countSM > 1)
                featManager.AchieveFeat("arcade_F_slam_lv2");
            if (count5x > 0 && count4x > 0 && countAC > 0 && countM > 0 && countSM > 0)
                featManager.AchieveFeat("arcade_F_slam_lv1");
            // Every score threshold that is reached grants its feat, so 5400 points grants lv1 to
            // lv5.
            if (score >= 10000)
                featManager.AchieveFeat("arcade_F_score_lv10");
            if (score >= 9000)
                featManager.AchieveFeat("arcade_F_score_lv9");
            if (score >= 8000)
                featManager.AchieveFeat("arcade_F_score_lv8");
            if (score >= 7000)
                featManager.AchieveFeat("arcade_F_score_lv7");
            if (score >= 6000)
                featManager.AchieveFeat("arcade_F_score_lv6");
            if (score >= 5000)
                featManager.AchieveFeat("arcade_F_score_lv5");
            if (score >= 4000)
                featManager.AchieveFeat("arcade_F_score_lv4");
            if (score >= 3000)
                featManager.AchieveFeat("arcade_F_score_lv3");
            if (score >= 2000)
                featManager.AchieveFeat("arcade_F_score_lv2");
            if (score >= 1000)
                featManager.AchieveFeat("arcade_F_score_lv1");
            string speedPrefSuffix = string.Empty;
            speedPrefSuffix = getSpeedPrefSuffix();
            string speedClassName = speedPrefSuffix;
            // Speed class 7 is shown as "Gentle Rain" while the record keys keep the suffix from
            // getSpeedPrefSuffix.
            if (arcadeSpeedClass == 7)
                speedClassName = "Gentle Rain";
            PlayerPrefs.SetString("PostGameSpeedClass", speedClassName);
            int bestArcadeSpeedClassScore = PlayerPrefs.GetInt("BestArcadeScore" + speedPrefSuffix);
            float bestArcadeStarScore = PlayerPrefs.GetFloat("BestArcadeStarScore" + speedPrefSuffix);
            if (score > bestArcadeSpeedClassScore)
            {
                PlayerPrefs.SetInt("BestArcadeScore" + speedPrefSuffix, score);
                if (((bool) am))
                    am.QueueAlert("New Record!", "You scored " + score + " in " + speedClassName);
            }

            if (!(starScore <= bestArcadeStarScore))
                PlayerPrefs.SetFloat("BestArcadeStarScore" + speedPrefSuffix, starScore);
            // The five best arcade scores, highest first. Missing keys read as 0.
            int[] scores =
            {
                PlayerPrefs.GetInt("BestArcadeScoreTotal", 0), PlayerPrefs.GetInt("BestArcadeScoreTotal2", 0),
                PlayerPrefs.GetInt("BestArcadeScoreTotal3", 0), PlayerPrefs.GetInt("BestArcadeScoreTotal4", 0),
                PlayerPrefs.GetInt("BestArcadeScoreTotal5", 0)
            };
            if (score > scores[4])
            {
                Debug.Log("adding new high score because score: " + score + " is > " + scores[4]);
                // Insertion from the bottom. For example, for [900,700,500,300,100] and a new 600,
                // 300 and 500 shift down and 600 lands at index 2, giving [900,700,600,500,300].
                for (int i = 4; i >= 0; i--)
                {
                    Debug.Log("i: " + i);
                    if (i > 0 && score > scores[i - 1])
                        scores[i] = scores[i - 1];
                    else
                    {
                        Debug.Log("inserting new score at pos " + i);
                        scores[i] = score;
                        break;
                    }
                }

                PlayerPrefs.SetInt("BestArcadeScoreTotal", scores[0]);
                PlayerPrefs.SetInt("BestArcadeScoreTotal2", scores[1]);
                PlayerPrefs.SetInt("BestArcadeScoreTotal3", scores[2]);
                PlayerPrefs.SetInt("BestArcadeScoreTotal4", scores[3]);
                PlayerPrefs.SetInt("BestArcadeScoreTotal5", scores[4]);
            }
            else
                Debug.Log("No new high score set");
            // Lifetime bests for each feat count are raised only when this run beats them.
            int bestTotalAC = PlayerPrefs.GetInt("BestArcadeTotalAC", 0);
            if (countAC > bestTotalAC)
                PlayerPrefs.SetInt("BestArcadeTotalAC", countAC);
            int bestTotalM = PlayerPrefs.GetInt("BestArcadeTotalM", 0);
            if (countM > bestTotalM)
                PlayerPrefs.SetInt("BestArcadeTotalM", countM);
            int bestTotalSM = PlayerPrefs.GetInt("BestArcadeTotalSM", 0);
            if (countSM > bestTotalSM)
                PlayerPrefs.SetInt("BestArcadeTotalSM", countSM);
            int bestTotal4x = PlayerPrefs.GetInt("BestArcadeTotal4x", 0);
            if (count4x > bestTotal4x)
                PlayerPrefs.SetInt("BestArcadeTotal4x", count4x);
            int bestTotal5x = PlayerPrefs.GetInt("BestArcadeTotal5x", 0);
            if (count5x > bestTotal5x)
                PlayerPrefs.SetInt("BestArcadeTotal5x", count5x);
            GoogleManagerJS gm = (GoogleManagerJS) GameObject.FindObjectOfType(typeof(GoogleManagerJS));
            if ((bool) gm)
            {
                // Reports the score and each feat count by SendMessage to the GoogleManagerJS
                // object when one exists.
                gm.gameObject.SendMessage("ReportHighScore", score);
                gm.gameObject.SendMessage("ReportHighScoreM", countM);
                gm.gameObject.SendMessage("ReportHighScoreSM", countSM);
                gm.gameObject.SendMessage("ReportHighScoreAC", countAC);
                gm.gameObject.SendMessage("ReportHighScore4x", count4x);
                gm.gameObject.SendMessage("ReportHighScore5x", count5x);
            }
        }

        if (endlessType)
        {
            // Survival progress as text, such as "2-3".
            string endlessLevelString = string.Empty + endlessLevel + "-" + endlessSubLevel;
            PlayerPrefs.SetString("PostGameLevelString", endlessLevelString);
            PlayerPrefs.SetInt("PostGameSurvivalTime", (int) gameTime);
            PlayerPrefs.SetInt("PostGameSurvivalScore", score);
            int bestSurvivalLevel = PlayerPrefs.GetInt("BestSurvivalLevel");
            int bestSurvivalSubLevel = PlayerPrefs.GetInt("BestSurvivalSubLevel");
            int bestSurvivalScore = PlayerPrefs.GetInt("BestSurvivalScore");
            int bestSurvivalTime = PlayerPrefs.GetInt("BestSurvivalTime");
            if (score > bestSurvivalScore)
            {
                PlayerPrefs.SetInt("BestSurvivalScore", score);
                if (((bool) am))
                    am.QueueAlert("New Record!", "You scored " + score + " in Survival");
            }

            if (!(gameTime <= bestSurvivalTime))
            {
                int surivivalSeconds = (int) gameTime;
                PlayerPrefs.SetInt("BestSurvivalTime", surivivalSeconds);
                if (((bool) am))
                    am.QueueAlert("New Record!", "You survived for " + surivivalSeconds + " seconds");
            }

            // A level record needs a higher level, or the same level with a higher sublevel.
            if (endlessLevel == bestSurvivalLevel && endlessSubLevel > bestSurvivalSubLevel ||
                endlessLevel > bestSurvivalLevel)
            {
                PlayerPrefs.SetInt("BestSurvivalLevel", endlessLevel);
                PlayerPrefs.SetInt("BestSurvivalSubLevel", endlessSubLevel);
                PlayerPrefs.SetString("BestSurvivalLevelString", endlessLevelString);
                if (((bool) am))
                    am.QueueAlert("New Record!", "You reached Survival level " + endlessLevelString);
            }
        }

        if (puzzleType)
        {
            float gameNum = PlayerPrefs.GetFloat("GameNumber");
            string suffix = string.Empty;
            // Puzzle records use the suffix "1", "2" or "3" by level. Any other puzzle number,
            // practice included, uses the bare keys.
            if (gameNum == 2.1f)
                suffix = "1";
            if (gameNum == 2.2f)
                suffix = "2";
            if (gameNum == 2.3f)
                suffix = "3";
            int bestPuzzleScore = PlayerPrefs.GetInt("BestPuzzleScore" + suffix);
            float bestStarScore = PlayerPrefs.GetFloat("BestPuzzleStarScore" + suffix);
            if (score > bestPuzzleScore)
                PlayerPrefs.SetInt("BestPuzzleScore" + suffix, score);
            if (!(starScore <= bestStarScore))
                PlayerPrefs.SetFloat("BestPuzzleStarScore" + suffix, starScore);
        }

        // Unlocks run after every record is saved, in every mode.
        unlockNextLevel();
    }

    public void unlockNextLevel()
    {
        AlertManager am = null;
        Debug.Log("unlockNextLevel()");
        if (didSurvive && arcadeType && !endlessType)
        {
            // A survived arcade run unlocks the background for its speed class, with class 0
            // treated as 1, and then the next speed up to 7. For example, surviving class 3
            // unlocks background 3 and speed 4, Fury.
            float checkNum = arcadeSpeedClass;
            if (checkNum == 0)
                checkNum = 1;
            BGManager bgm = (BGManager) GameObject.FindObjectOfType(typeof(BGManager));
            if (PlayerPrefs.GetInt("unlock_bg_speed_" + checkNum, 0) == 0 && ((bool) bgm))
            {
                PlayerPrefs.SetInt("unlock_bg_speed_" + checkNum, 1);
                bgm.UnlockBGForSpeed((int) checkNum);
            }

            checkNum += 1;
            if (!(checkNum > 7) && PlayerPrefs.GetInt("unlock_speed_" + checkNum, 0) == 0)
            {
                Debug.Log("unlocking...");
                PlayerPrefs.SetInt("unlock_speed_" + checkNum, 1);
                am = (AlertManager) GameObject.FindObjectOfType(typeof(AlertManager));
                string speedName = getSpeedName((int) checkNum);
                if (((bool) am))
                    am.QueueSpeedAlert("New Speed Unlocked!", speedName + " is now available!");
            }
        }

        if (didSurvive && puzzleType)
        {
            float gameNum = PlayerPrefs.GetFloat("GameNumber");
            int nextLevel = 0;
            if (gameNum == 2.1f)
                nextLevel = 1;
            if (gameNum == 2.2f)
                nextLevel = 2;
            if (gameNum == 2.3f)
                nextLevel = 3;
            nextLevel++;
            // A missing key reads as 10, so only a puzzle key already stored as 0 switches to 1.
            // Level 2.1 targets key 2, and 2.3 targets key 4.
            if (PlayerPrefs.GetInt("unlock_puzzle_" + nextLevel, 10) == 0)
            {
                Debug.Log("unlocking...");
                PlayerPrefs.SetInt("unlock_puzzle_" + nextLevel, 1);
                am = (AlertManager) GameObject.FindObjectOfType(typeof(AlertManager));
                if (((bool) am))
                    am.QueueAlert("Level Unlocked!", "A new Puzzle Level has been unlocked!");
            }
        }

        if (endlessType)
        {
            int levelsToUnlock = endlessLevel;
            // Reaching a survival level makes every starting level from 1 up to it eligible. The
            // same stored-0 rule as for puzzles applies.
            for (int i = 1; i <= levelsToUnlock; i++)
                if (PlayerPrefs.GetInt("unlock_survival_" + i, 10) == 0)
                {
                    Debug.Log("unlocking...");
                    PlayerPrefs.SetInt("unlock_survival_" + i, 1);
                    am = (AlertManager) GameObject.FindObjectOfType(typeof(AlertManager));
                    if (((bool) am))
                        am.QueueAlert("Level Unlocked!", "Survival starting level " + i + " unlocked!");
                }
        }
    }

    public bool checkForFullBoard()
    {
        // Puzzle and tutorial boards are never judged full here. Their end comes from
        // checkPuzzleEnd and checkPracticeEnd.
        if (stasisType || puzzleType)
            return false;
        // Outside overtime only a board at exactly maxBlocks is checked. In overtime every board
        // is checked.
        if (!isOvertime && blockArray.Count != maxBlocks)
        {
            endFullBoardCountdown();
            return false;
        }
        else
        {
            // Any moving block cancels the countdown, so the board is only judged once it has
            // settled.
            foreach (BlockClass block in blockArray)
            {
                if (!block.stationary)
                {
                    endFullBoardCountdown();
                    return false;
                }
            }

            {
                for (int i = 0; i < blockArray.Count; i++) {
                    // A fused block or an adjacent same-colored pair (clear and dead excluded)
                    // means a move is still possible. Outside overtime this runs the five-second
                    // countdown. In overtime it returns false.
                    if (blockArray[i].isFused)
                    {
                        if (isOvertime)
                        {
                            endFullBoardCountdown();
                            return false;
                        }

                        return updateFullBoardCountdown(true);
                    }
                }
            }

            {
                for (int i = 1; i < blockArray.Count; i++) {
                    int thisColorIs = blockArray[i].getColor();
                    if (thisColorIs == blockArray[i - 1].getColor() && thisColorIs != BlockClass.colorClear &&
                        thisColorIs != BlockClass.colorDead)
                    {
                        if (isOvertime)
                        {
                            endFullBoardCountdown();
                            return false;
                        }

                        return updateFullBoardCountdown(true);
                    }
                }
            }

            // A settled board with no fused block and no matching pair ends the game at once.
            return true;
        }
    }

    public bool updateFullBoardCountdown(bool isFull)
    {
        if (isFull)
        {
            // The first full frame starts a five-second countdown, and each later frame subtracts
            // the frame time.
            if (!isCountdown)
            {
                isCountdown = true;
                if (!devHideInterface)
                {
                    countdownHolder.gameObject.SetActive(true);
                    countdownLabel.gameObject.SetActive(true);
                }

                countdownTimer = 5f;
            }
            else
                countdownTimer -= Time.deltaTime;
            int displayNum;
            displayNum = 0;
            // Shows the timer plus one, truncated. The first frame shows 6, a timer of 4.5 shows
            // 5, and 0.3 shows 1.
            displayNum = (int) (countdownTimer + 1);
            countdownText.text = string.Empty + displayNum;
        }
        else
            endFullBoardCountdown();
        // True only once the running countdown has reached zero. The caller then ends the game.
        return isCountdown && !(countdownTimer > 0);
    }

    public void endFullBoardCountdown()
    {
        // Hides the countdown and clears its state, so the next full board starts again from five
        // seconds.
        isCountdown = false;
        countdownLabel.gameObject.SetActive(false);
        countdownTimer = 0;
        countdownHolder.gameObject.SetActive(false);
    }

    public void checkPracticeEnd()
    {
        Debug.Log("checkPracticeEnd");
        // Practice restarts the Game scene once the board has ten settled blocks and none is
        // fused, empty or being deleted.
        bool validBoard = true;
        bool isStationary = true;
        bool blocksLeft = true;
        bool blocksPlaced = true;
        foreach (BlockClass block in blockArray)
        {
            if (block.isFused)
                validBoard = false;
            if (block.isEmpty())
                blocksLeft = false;
            if (block.deleteMe)
                blocksPlaced = false;
        }

        foreach (BlockClass block in blockArray)
        {
            if (!block.stationary)
                isStationary = false;
        }

        Debug.Log("checkPracticeEnd: " + blocksLeft + validBoard + isStationary + blocksPlaced);
        if (validBoard)
            if (blocksLeft)
                if (isStationary)
                    if (blocksPlaced && blockArray.Count == 10)
                    {
                        new MessagePlaySound("sfx_gameLost");
                        Application.LoadLevel("Game");
                    }
    }

    public void checkPuzzleEnd()
    {
        Debug.Log("checkPuzzleEnd");
        bool validBoard = true;
        // noColorsLeft is true while the previews still hold colors and turns false at zero. The
        // puzzle ends when all blocks are placed, none is fused, everything has settled and the
        // previews are empty.
        bool noColorsLeft = true;
        bool isStationary = true;
        bool blocksPlaced = true;
        foreach (BlockClass block in blockArray)
        {
            if (block.isFused)
                validBoard = false;
            if (block.isEmpty())
                blocksPlaced = false;
        }

        if (previews.colorsLeft() == 0)
            noColorsLeft = false;
        foreach (BlockClass block in blockArray)
        {
            if (!block.stationary)
                isStationary = false;
        }

        Debug.Log("checkPuzzleEnd: " + blocksPlaced + validBoard + (!noColorsLeft) + isStationary);
        if (validBoard)
            if (blocksPlaced && !noColorsLeft)
                if (isStationary)
                {
                    if (!noColorsLeft)
                        didSurvive = true;
                    // A finished puzzle counts as survived, so GameOver saves its stars and
                    // unlocks the next level.
                    GameOver();
                }
    }

    public void updateMassives()
    {
        // Blocks that are exploding or marked for deletion do not count. The feat meter shows a
        // massive or supermassive group as ready only while one is still standing.
        bool containsM = false;
        bool containsSM = false;
        foreach (BlockClass block in blockArray)
        {
            if (block.isMassive && !block.exploding && !block.deleteMe)
                containsM = true;
            if (block.isSupermassive && !block.exploding && !block.deleteMe)
                containsSM = true;
        }

        if (containsM)
            featMeter.SetFeatReady(FeatMeterFeat.Massive, true);
        else
            featMeter.SetFeatReady(FeatMeterFeat.Massive, false);
        if (containsSM)
            featMeter.SetFeatReady(FeatMeterFeat.SuperMassive, true);
        else
            featMeter.SetFeatReady(FeatMeterFeat.SuperMassive, false);
    }

    public void checkMotion()
    {
    }

    public void checkAnyFused()
    {
    }

    public void checkAnyFalling()
    {
    }

    /// <summary>
    /// Adds to both the session score and the current chain total.
    /// </summary>
    public void addToScore(int val)
    {
        score += val;
        comboScore += val;
    }

    public void animateScore()
    {
        if (devHideInterface)
            return;
        if (scoreAnim == score)
            return;
        // The step is 10 plus the gap scaled by the frame time, truncated and clamped at the
        // target. For example, a gap of 500 at 0.016 seconds moves 18 points.
        int diff = score - scoreAnim;
        scoreAnim = (int) (scoreAnim + (10 + diff * Time.deltaTime));
        if (scoreAnim > score)
            scoreAnim = score;
        if (scoreText != null)
            scoreText.text = string.Empty + scoreAnim;
    }

    public void updateCounterTexts()
    {
        if (devHideInterface)
            return;
        // Pushes the five feat counts to the meter. updateMassives and _BlocksExploded keep them
        // current.
        featMeter.SetCounter(FeatMeterFeat.Combo4X, count4x);
        featMeter.SetCounter(FeatMeterFeat.Combo5X, count5x);
        featMeter.SetCounter(FeatMeterFeat.AllClear, countAC);
        featMeter.SetCounter(FeatMeterFeat.SuperMassive, countSM);
        featMeter.SetCounter(FeatMeterFeat.Massive, countM);
    }

    public void clearIndicators()
    {
        featMeter.ClearFeatChain();
    }

    public void _BlocksExploded(MessageBlocksExploded msg)
    {
        // Each explosion since the last new color deepens the chain, so comboCount is 1 for the
        // first explosion of a chain.
        comboCount++;
        countTaps++;
        countBlocks += msg.groupCount;
        print("BLOCKS EXPLODED: " + msg.groupCount + " blocks with color: " + msg.groupColor);
        exSpriteFont textInstance;
        if (!digType)
        {
            // Base points are group size times 10 times the chain depth, so 4 blocks on the third
            // explosion earn 120. Dig mode skips these points and scores deleted grounded blocks
            // instead.
            addToScore(msg.groupCount * 10 * comboCount);
            if (sendBlockPopScores)
            {
                textInstance = null;
                textInstance = (exSpriteFont) ((Transform) Instantiate(textPrefab, new Vector3(40, msg.maxY,
                    transform.position.z - 2), Quaternion.identity)).GetComponent(typeof(exSpriteFont));
                textInstance.text = string.Empty + (msg.groupCount * 10 * comboCount);
                textInstance.topColor = new Color(1, 1, 1, 1);
                textInstance.botColor = textInstance.topColor;
                iTween.MoveBy(textInstance.gameObject,
                    new Hashtable {{"y", 50}, {"time", 0.5f}});
                Destroy(textInstance, 0.5f);
            }
        }

        bool isMassive = false;
        bool isSuperMassive = false;
        bool isAllClear = false;
        // Each chain depth from 1 to 5 adds its group size to its own total and raises its alert.
        // Only depth 1 counts a new combo. Depths past 5 get no step of their own.
        if (comboCount == 1)
        {
            countTotalCombos++;
            numBlocksAt1x += msg.groupCount;
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Combo1X);
            featMeter.ChainFeat(FeatMeterFeat.Combo1X);
            Debug.Log("ADDING TO TOTAL COMBOS");
        }

        if (comboCount == 2)
        {
            numBlocksAt2x += msg.groupCount;
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Combo2X);
            if (arcadeType)
                featManager.AchieveFeat("arcade_F_onecombo");
            featMeter.ChainFeat(FeatMeterFeat.Combo2X);
        }

        if (comboCount == 3)
        {
            numBlocksAt3x += msg.groupCount;
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Combo3X);
            featMeter.ChainFeat(FeatMeterFeat.Combo3X);
        }

        if (comboCount == 4)
        {
            numBlocksAt4x += msg.groupCount;
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Combo4X);
            count4x++;
            featMeter.ChainFeat(FeatMeterFeat.Combo4X);
            countersTileSet.OnTileChanged();
            if (arcadeType)
            {
                int checkFeatCount;
                checkFeatCount = count4x;
                // Feats fire only when the count equals a listed value, so each level is granted
                // once, on the explosion that reaches it.
                switch (checkFeatCount)
                {
                    case 1:
                        featManager.AchieveFeat("arcade_F_4x_lv1");
                        break;
                    case 2:
                        featManager.AchieveFeat("arcade_F_4x_lv2");
                        break;
                    case 5:
                        featManager.AchieveFeat("arcade_F_4x_lv3");
                        break;
                    case 10:
                        featManager.AchieveFeat("arcade_F_4x_lv4");
                        break;
                    case 15:
                        featManager.AchieveFeat("arcade_F_4x_lv5");
                        break;
                    case 20:
                        featManager.AchieveFeat("arcade_F_4x_lv6");
                        break;
                }
            }
        }

        if (comboCount == 5)
        {
            numBlocksAt5x += msg.groupCount;
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Combo5X);
            count5x++;
            featMeter.ChainFeat(FeatMeterFeat.Combo5X);
            countersTileSet.OnTileChanged();
            // A fifth explosion, a group of six or more, or an all clear can each send the hype
            // flare, but only once per chain.
            if (!bgHypeFlareSent)
            {
                new MessageBGHypeFlare();
                bgHypeFlareSent = true;
            }

            if (arcadeType)
            {
                int checkFeatCount;
                checkFeatCount = count5x;
                switch (checkFeatCount)
                {
                    case 1:
                        featManager.AchieveFeat("arcade_F_5x_lv1");
                        break;
                    case 2:
                        featManager.AchieveFeat("arcade_F_5x_lv2");
                        break;
                    case 3:
                        featManager.AchieveFeat("arcade_F_5x_lv3");
                        break;
                    case 5:
                        featManager.AchieveFeat("arcade_F_5x_lv4");
                        break;
                    case 8:
                        featManager.AchieveFeat("arcade_F_5x_lv5");
                        break;
                    case 10:
                        featManager.AchieveFeat("arcade_F_5x_lv6");
                        break;
                }
            }
        }

        // Groups of six or more count as supermassive and earn 100 points. Groups of four or five
        // count as massive and earn 50. The else-if keeps a group from counting as both.
        if (msg.groupCount >= 6)
        {
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.SuperMassive);
            countSM++;
            featMeter.ChainFeat(FeatMeterFeat.SuperMassive);
            countersTileSet.OnTileChanged();
            if (!bgHypeFlareSent)
            {
                new MessageBGHypeFlare();
                bgHypeFlareSent = true;
            }

            if (arcadeType)
            {
                int checkFeatCount;
                checkFeatCount = countSM;
                switch (checkFeatCount)
                {
                    case 1:
                        featManager.AchieveFeat("arcade_F_SM_lv1");
                        break;
                    case 2:
                        featManager.AchieveFeat("arcade_F_SM_lv2");
                        break;
                    case 3:
                        featManager.AchieveFeat("arcade_F_SM_lv3");
                        break;
                    case 5:
                        featManager.AchieveFeat("arcade_F_SM_lv4");
                        break;
                    case 8:
                        featManager.AchieveFeat("arcade_F_SM_lv5");
                        break;
                    case 10:
                        featManager.AchieveFeat("arcade_F_SM_lv6");
                        break;
                }
            }

            addToScore(100);
            isSuperMassive = true;
        }
        else if (msg.groupCount >= 4)
        {
            countM++;
            featMeter.ChainFeat(FeatMeterFeat.Massive);
            countersTileSet.OnTileChanged();
            if (arcadeType)
            {
                int checkFeatCount;
                checkFeatCount = countM;
                switch (checkFeatCount)
                {
                    case 1:
                        featManager.AchieveFeat("arcade_F_M_lv1");
                        break;
                    case 3:
                        featManager.AchieveFeat("arcade_F_M_lv2");
                        break;
                    case 5:
                        featManager.AchieveFeat("arcade_F_M_lv3");
                        break;
                    case 10:
                        featManager.AchieveFeat("arcade_F_M_lv4");
                        break;
                    case 15:
                        featManager.AchieveFeat("arcade_F_M_lv5");
                        break;
                    case 20:
                        featManager.AchieveFeat("arcade_F_M_lv6");
                        break;
                    case 25:
                        featManager.AchieveFeat("arcade_F_M_lv7");
                        break;
                    case 30:
                        featManager.AchieveFeat("arcade_F_M_lv8");
                        break;
                }
            }

            addToScore(50);
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.Massive);
            isMassive = true;
        }

        bool boardHasBlocks = false;
        // An all clear means no block is left that has a color other than clear and is not
        // exploding or being deleted. It earns 50 points.
        foreach (BlockClass block in blockArray)
        {
            if (block.getColor() != BlockClass.colorClear && !block.deleteMe && !block.exploding)
                boardHasBlocks = true;
        }

        if (!boardHasBlocks)
        {
            if (useGraphicAlerts)
                graphicGameAlerts.AddAlertLevel(GameAlertType.AllClear);
            addToScore(50);
            countAC++;
            featMeter.ChainFeat(FeatMeterFeat.AllClear);
            countersTileSet.OnTileChanged();
            if (!bgHypeFlareSent)
            {
                new MessageBGHypeFlare();
                bgHypeFlareSent = true;
            }

            if (arcadeType)
            {
                int checkFeatCount;
                checkFeatCount = countAC;
                switch (checkFeatCount)
                {
                    case 1:
                        featManager.AchieveFeat("arcade_F_AC_lv1");
                        break;
                    case 2:
                        featManager.AchieveFeat("arcade_F_AC_lv2");
                        break;
                    case 5:
                        featManager.AchieveFeat("arcade_F_AC_lv3");
                        break;
                    case 10:
                        featManager.AchieveFeat("arcade_F_AC_lv4");
                        break;
                    case 15:
                        featManager.AchieveFeat("arcade_F_AC_lv5");
                        break;
                    case 20:
                        featManager.AchieveFeat("arcade_F_AC_lv6");
                        break;
                    case 25:
                        featManager.AchieveFeat("arcade_F_AC_lv7");
                        break;
                    case 30:
                        featManager.AchieveFeat("arcade_F_AC_lv8");
                        break;
                }
            }

            isAllClear = true;
        }

        // The shake grows with the event. For example, a fifth explosion of six blocks that clears
        // the board gives 3 + 3 + 2 + 2 = 10, over 0.45 seconds.
        float shakeAmt = 3f;
        float shakeDur = 0.25f;
        if (comboCount == 4)
            shakeAmt = shakeAmt + 2;
        if (comboCount == 5)
            shakeAmt = shakeAmt + 3;
        if (isSuperMassive)
            shakeAmt = shakeAmt + 2;
        else if (isMassive)
            shakeAmt = shakeAmt + 2;
        if (isAllClear)
        {
            shakeAmt = shakeAmt + 2;
            shakeDur = shakeDur + 0.2f;
        }

        if (comboScore > bestComboScore)
            bestComboScore = comboScore;
        ShakeScreen(shakeAmt, shakeDur);
        // Refreshes the counters, the background and the feat readiness after every explosion.
        updateCounterTexts();
        newBGColor();
        updateMassives();
    }

    public void ShakeScreen(float amt, float duration)
    {
        // Stops any running camera tween and zeroes the camera's local X and Y before shaking, so
        // repeated shakes don't leave it offset.
        iTween.Stop(Camera.main.gameObject);
        Vector3 camPos = Camera.main.transform.localPosition;
        camPos.x = 0;
        Camera.main.transform.localPosition = camPos;
        camPos = Camera.main.transform.localPosition;
        camPos.y = 0;
        Camera.main.transform.localPosition = camPos;
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(amt, amt, 0), duration);
    }

    public void _BlocksFused(MessageBlocksFused msg)
    {
        print("MessageBlocksFused");
        // Counts fusions in the current chain and refreshes the massive indicators, since fused
        // blocks may form or break a group.
        sandwichCount++;
        new MessagePlaySound("sfx_fuse");
        updateMassives();
    }

    public void _BlocksNewColor(MessageBlocksNewColor msg)
    {
        countTaps++;
        // A new color ends the chain. Depth, chain points, fusion count and the flare flag reset,
        // and the alerts and indicators clear.
        comboCount = 0;
        comboScore = 0;
        sandwichCount = 0;
        bgHypeFlareSent = false;
        clearAlerts();
        clearIndicators();
        updateMassives();
        print("BLOCKSNEWCOLOR");
        new MessagePlaySound("sfx_colorAssigned");
    }

    public void newBGColor()
    {
    }

    public void popAlert(string header, string body)
    {
        // Builds a modal alert in front of the scene and registers onAlertFinished on this object
        // with it. Nothing is shown when devHideInterface is on.
        if (devHideInterface)
            return;
        ModalAlert alert = null;
        alert = (ModalAlert) ((Transform) Instantiate(modalAlertPrefab, new Vector3(0, 0, -5),
            Quaternion.identity)).GetComponent(typeof(ModalAlert));
        alert.SetHeader(header);
        alert.SetBody(body);
        alert.SetMessage("onAlertFinished", this.gameObject);
    }

    public void onAlertFinished()
    {
        // Moves on by the same routing as the end of a game.
        NextScene();
    }

    public void Main()
    {
    }
}
