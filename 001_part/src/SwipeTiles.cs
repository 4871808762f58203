/*
 * Presents a row or column of tiles that the user drags, which then snaps to one tile or coasts to
 * a stop. Start can space the tiles evenly, then collects them into tileList, stopping at the
 * first locked one, parents them under tileHolder and jumps to the index saved in PlayerPrefs.
 * Mouse down stops the holder's iTween, drag moves the holder by the pointer's offset from the
 * grab point, and release tweens it to a tile. When that tween completes, the tile is highlighted
 * and can apply its buttons. tSel is the shared selected index into tileList, and tile taps press
 * a MenuButton unless the pointer strays more than 20 units.
 */
using Boo.Lang;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
[System.SerializableAttribute()]
public class SwipeTiles : MonoBehaviour
{
    public bool frozen = false;
    /// <summary>
    /// Null slots are skipped when spacing and collecting tiles, but UnHighlightAll's second pass
    /// stops at the first null slot.
    /// </summary>
    public Transform[] tiles = new Transform[20];
    public Transform tileHolder;
    public GameObject highlightObject;
    /// <summary>
    /// Holds only the tiles passed to AddTile, in order; tSel, NearestTile and the snap methods all
    /// index this list, not tiles.
    /// </summary>
    public UnityScript.Lang.Array tileList = new UnityScript.Lang.Array();
    public bool wrapping;
    public bool verticalSwipe;
    /// <summary>
    /// Empty means the position is neither saved nor restored, and GetPosFromPrefs then returns 0.
    /// </summary>
    public string prefNameForPos = string.Empty;
    public bool snapEnabled = true;
    public bool autoApply;
    public bool draggedThisGrab = false;
    public bool skipLockedTiles = true;
    public bool tappableTiles;
    /// <summary>
    /// minimumX and maximumX clamp the holder's local x during horizontal drags and momentum, only
    /// while useXConstraints is set.
    /// </summary>
    public int minimumX = 0;
    public int maximumX = 500;
    public bool useXConstraints = false;
    public bool useAutoSpacing = false;
    public int autoSpacing = 0;
    /// <summary>
    /// Selected index into tileList, set only through SetTileNum.
    /// </summary>
    private int tSel = 0;
    private bool touchIsDown = false;
    private MenuButton tapButton;
    private bool grabbed;
    private Vector2 tPos = new Vector2();
    private Vector2 lastPos = new Vector2();
    /// <summary>
    /// Holder local position captured at grab; each drag sets the holder to this plus the pointer's
    /// offset from touchOrigin.
    /// </summary>
    private Vector3 origin = new Vector3();
    private Vector2 touchOrigin = new Vector2();
    private Touch activeTouch = new Touch();
    private bool touchIsActive;
    private bool originInit = false;
    private Vector3 touchOffset = new Vector3();
    private Vector3 homePosition = new Vector3();
    /// <summary>
    /// Smoothed per-drag pointer delta, applied and decayed each frame by doMomentum once the grab
    /// ends.
    /// </summary>
    private float momentumX;
    private float momentumY;
    public virtual void Start()
    {
        // Spacing runs first so SetInitialPosition measures the respaced tiles.
        DoAutoSpacing();
        SetInitialPosition();
    }
    public virtual void OnEnable()
    {
    }
    /// <summary>
    /// The first non-null tile stays put and its x, truncated to int, is the anchor; each later
    /// non-null tile goes autoSpacing further on. Example: first at 12.7, spacing 100 gives later
    /// tiles x 112, 212, 312.
    /// </summary>
    public virtual void DoAutoSpacing()
    {
        if (!useAutoSpacing) return;
        bool start = false;
        int currPos = 0;
        {
            Transform tile = null;
            Transform[] tileArray = tiles;
            for (int tileArrayIndex = 0; tileArrayIndex < tileArray.Length; ++ tileArrayIndex)
            {
                tile = tileArray[tileArrayIndex];
                if (!!(tile != null))
                {
                    if (!start)
                    {
                        start = true;
                        currPos = ((int)(tile.localPosition.x));
                    }
                    else
                    {
                        currPos += autoSpacing;
                        Vector3 tilePos = tile.localPosition;
                        tilePos.x = currPos;
                        tile.localPosition = tilePos;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Does nothing while frozen, so tileList stays empty and none of the tiles are reparented.
    /// </summary>
    public virtual void SetInitialPosition()
    {
        if (frozen) return;
        {
            Transform tile = null;
            Transform[] tileArray = tiles;
            for (int tileArrayIndex = 0; tileArrayIndex < tileArray.Length; ++ tileArrayIndex)
            {
                tile = tileArray[tileArrayIndex];
                if (!!(tile != null))
                {
                    // Searches the tile and its children for a PrefLock.
                    PrefLock pl = ((PrefLock)(((Component)(tile)).GetComponentInChildren(typeof(PrefLock))));
                    if (skipLockedTiles && !!(pl != null) && !pl.isUnlocked())
                    {
                        // A locked tile ends collection, so it and every tile after it, locked or
                        // not, stay out of tileList.
                        break;
                    }
                    AddTile(tile);
                }
            }
        }
        Debug.Log(("tiles: " + tileList.length));
        UnHighlightAll();
        // A stored index past the list's end falls back to its last tile; an empty list sets
        // nothing.
        if (tileList.length == 0) return;
        // Example: a saved index of 7 with 5 collected tiles selects index 4.
        SetAtTile(Math.Min(GetPosFromPrefs(), tileList.length - 1));
        if (autoApply) ApplyTile();
    }
    public virtual void Update()
    {
        if (!grabbed)
        {
            // Momentum runs only after release, so it never fights the drag.
            if (momentumX != 0 || momentumY != 0) doMomentum();
        }
    }
    public virtual void AddTile(Transform t)
    {
        tileList.Add(t);
        // Reparenting lets a single holder move carry every tile.
        t.parent = tileHolder;
    }
    /// <summary>
    /// Tweens the holder so the target tile lines up with this object, and sets tSel at once
    /// instead of waiting for the tween. iTween later calls AnimationCompleted on this object.
    /// </summary>
    public virtual void SnapToTile(int n)
    {
        // An n at or past the end of the list is rejected.
        if (tileList.length <= n) return;
        Debug.Log(("SnapToTile " + n));
        Transform target = (tileList[n] as Transform);
        if (!verticalSwipe)
        {
            float xDist = ((transform.localPosition).x - (transform.InverseTransformPoint(target.position)).x);
            // Example: xDist 400 gives 0.5 * 1 + 0.4 = 0.9, scaled below by 0.4 to a 0.36 s tween.
            float time = (((0.5f * (Mathf.Abs(xDist) / 400)) + 0.4f));
            GameObject holderObject = ((tileHolder).gameObject);
            Hash args = new Hash();
            ((Hashtable)(args)).Add("x", tileHolder.localPosition.x + xDist);
            ((Hashtable)(args)).Add("islocal", true);
            ((Hashtable)(args)).Add("time", (time * 0.4f));
            ((Hashtable)(args)).Add("easetype", iTween.EaseType.easeOutQuad);
            ((Hashtable)(args)).Add("oncompletetarget", (gameObject));
            ((Hashtable)(args)).Add("onComplete", "AnimationCompleted");
            iTween.MoveTo(holderObject, args);
        }
        else
        {
            float yDist = ((transform.localPosition).y - (transform.InverseTransformPoint(target.position)).y);
            float time = (((0.5f * (Mathf.Abs(yDist) / 800)) + 1.4f));
            GameObject holderObject = ((tileHolder).gameObject);
            Hash args = new Hash();
            ((Hashtable)(args)).Add("y", tileHolder.localPosition.y + yDist);
            ((Hashtable)(args)).Add("islocal", true);
            ((Hashtable)(args)).Add("time", 0.2f);
            ((Hashtable)(args)).Add("easetype", iTween.EaseType.easeOutBack);
            ((Hashtable)(args)).Add("oncompletetarget", (gameObject));
            ((Hashtable)(args)).Add("onComplete", "AnimationCompleted");
            iTween.MoveTo(holderObject, args);
        }
        SetTileNum(n);
    }
    /// <summary>
    /// Places the holder directly and clears momentum so nothing drifts afterwards.
    /// </summary>
    public virtual void SetAtX(float newX)
    {
        Vector3 holderPos = tileHolder.localPosition;
        holderPos.x = newX;
        tileHolder.localPosition = holderPos;
        momentumX = 0;
        momentumY = 0;
    }
    /// <summary>
    /// Instant version of SnapToTile that highlights at once; it does no bounds check, so n must
    /// index tileList, and it does nothing when snapping is off.
    /// </summary>
    public virtual void SetAtTile(int n)
    {
        if (!snapEnabled) return;
        Transform target = (tileList[n] as Transform);
        float xDist = default(float);
        if (!verticalSwipe)
        {
            xDist = ((transform.localPosition).x - (transform.InverseTransformPoint(target.position)).x);
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.x = tileHolder.localPosition.x + xDist;
            tileHolder.localPosition = holderPos;
        }
        else
        {
            float yDist = ((transform.localPosition).y - (transform.InverseTransformPoint(target.position)).y);
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.y = tileHolder.localPosition.y + yDist;
            tileHolder.localPosition = holderPos;
        }
        SetTileNum(n);
        momentumX = 0;
        momentumY = 0;
        HighlightSelection();
    }
    public virtual void SetTileNum(int n)
    {
        Debug.Log("SetTileNum");
        tSel = n;
        // Saves every selection change, so the next SetInitialPosition restores it.
        if (prefNameForPos != String.Empty) PlayerPrefs.SetInt(prefNameForPos, n);
    }
    /// <summary>
    /// Presses only the tile's MenuButtons that allow automatic application.
    /// </summary>
    public virtual void ApplyTile()
    {
        // tSel indexes tileList, which skips the null slots of tiles.
        Component[] buttons = ((Component)(tileList[tSel])).GetComponentsInChildren(typeof(MenuButton));
        for (int buttonIndex = 0; buttonIndex < buttons.Length; ++ buttonIndex)
        {
            MenuButton button = (MenuButton)buttons[buttonIndex];
            if (button.canAutoApply) button.Apply();
        }
    }
    /// <summary>
    /// Runs as the iTween completion callback set in SnapToTile.
    /// </summary>
    public virtual void AnimationCompleted()
    {
        if (autoApply) ApplyTile();
        HighlightSelection();
    }
    public virtual int GetPosFromPrefs()
    {
        return ((prefNameForPos != String.Empty)) ? PlayerPrefs.GetInt(prefNameForPos) : 0;
    }
    /// <summary>
    /// Returns the tileList index whose tile sits closest to this object on the swipe axis; an
    /// empty list returns 0, and ties keep the earlier index.
    /// </summary>
    public virtual int NearestTile()
    {
        int nearestTileIndex = 0;
        float shortestDist = 10000000000000.0f;
        float dist = default(float);
        Transform candidate = null;
        for (int i = 0; (i < tileList.length); i++)
        {
            candidate = (tileList[i] as Transform);
            if (!verticalSwipe) dist = Mathf.Abs(((transform.localPosition).x - (transform.InverseTransformPoint(candidate.position)).x));
            else dist = Mathf.Abs(((transform.localPosition).y - (transform.InverseTransformPoint(candidate.position)).y));
            if (!(dist >= shortestDist))
            {
                shortestDist = dist;
                nearestTileIndex = i;
            }
        }
        return nearestTileIndex;
    }
    /// <summary>
    /// Clamped at the last index, so the next tile never runs past the end.
    /// </summary>
    public virtual int NextTile()
    {
        return ((tSel < tileList.length - 1)) ? tSel + 1 : tSel;
    }
    /// <summary>
    /// Clamped at 0.
    /// </summary>
    public virtual int PrevTile()
    {
        return ((tSel > 0)) ? tSel - 1 : 0;
    }
    public virtual void OnMouseDown()
    {
        if (frozen) return;
        Debug.Log("MOUSE DOWN");
        // Stops a running snap tween so the new drag starts from where the holder is now.
        iTween.Stop((tileHolder).gameObject);
    }
    public virtual void OnMouseDrag()
    {
        if (frozen) return;
        // The first drag event of a press grabs; later ones drag.
        if (!grabbed) grabAt(transform.InverseTransformPoint(Input.mousePosition));
        else dragTo(transform.InverseTransformPoint(Input.mousePosition));
    }
    public virtual void OnMouseUp()
    {
        if (frozen) return;
        Debug.Log("MOUSE UP");
        unGrab(transform.InverseTransformPoint(Input.mousePosition));
    }
    public virtual void grabAt(Vector2 v)
    {
        if (frozen) return;
        Debug.Log("GRABBED SURFACE");
        grabbed = true;
        draggedThisGrab = false;
        // tPos, lastPos and touchOrigin all start from the same grab point, so the first drag
        // offset and momentum delta begin at zero.
        tPos = transform.InverseTransformPoint(Camera.main.ScreenPointToRay(v).origin);
        lastPos = tPos;
        touchOrigin = tPos;
        setOrigin(tileHolder.localPosition);
        // Raycasts with the raw mouse position to find a MenuButton to press.
        if (tappableTiles) StartTapAt(Input.mousePosition);
    }
    /// <summary>
    /// Moves the holder with the pointer and updates momentum, after first checking whether a
    /// pending tap should be cancelled.
    /// </summary>
    public virtual void dragTo(Vector2 v)
    {
        tPos = transform.InverseTransformPoint(Camera.main.ScreenPointToRay(v).origin);
        if (tappableTiles && tapButton != null)
        {
            float xDiff = (tPos.x - touchOrigin.x);
            float yDiff = (tPos.y - touchOrigin.y);
            // Moving more than 20 units on either axis from the grab point turns the tap into a
            // swipe; this check runs even while frozen.
            if (Mathf.Abs(yDiff) > 20 || !(Mathf.Abs(xDiff) <= 20)) AbortTap();
        }
        if (frozen) return;
        const float AccX = 0.5f;
        if (!draggedThisGrab)
        {
            // Highlights clear on the first movement of each grab only.
            draggedThisGrab = true;
            UnHighlightAll();
        }
        float dragOffset = default(float);
        if (!verticalSwipe)
        {
            dragOffset = (tPos.x - touchOrigin.x);
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.x = origin.x + dragOffset;
            tileHolder.localPosition = holderPos;
            if (useXConstraints)
            {
                if (!(tileHolder.localPosition.x <= maximumX))
                {
                    Vector3 clampedPos = tileHolder.localPosition;
                    clampedPos.x = maximumX;
                    tileHolder.localPosition = clampedPos;
                }
                if (!(tileHolder.localPosition.x >= minimumX))
                {
                    Vector3 clampedPos = tileHolder.localPosition;
                    clampedPos.x = minimumX;
                    tileHolder.localPosition = clampedPos;
                }
            }
            // Exponential smoothing with weight 0.5: previous momentum 4 and a delta of 10 give
            // 0.5 * 10 + 0.5 * 4 = 7.
            momentumX = (AccX * (tPos.x - lastPos.x) + (1.0f - AccX) * momentumX);
            lastPos = tPos;
        }
        else
        {
            dragOffset = (tPos.y - touchOrigin.y);
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.y = origin.y + dragOffset;
            tileHolder.localPosition = holderPos;
            momentumY = (AccX * (tPos.y - lastPos.y) + (1.0f - AccX) * momentumY);
            lastPos = tPos;
        }
    }
    /// <summary>
    /// Coasting only happens when snapping is off, since with snapping on the release tween
    /// positions the holder.
    /// </summary>
    public virtual void doMomentum()
    {
        if (frozen || snapEnabled) return;
        if (momentumX != 0)
        {
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.x = tileHolder.localPosition.x + momentumX;
            tileHolder.localPosition = holderPos;
            if (useXConstraints)
            {
                if (!(tileHolder.localPosition.x <= maximumX))
                {
                    Vector3 clampedPos = tileHolder.localPosition;
                    clampedPos.x = maximumX;
                    tileHolder.localPosition = clampedPos;
                }
                if (!(tileHolder.localPosition.x >= minimumX))
                {
                    Vector3 clampedPos = tileHolder.localPosition;
                    clampedPos.x = minimumX;
                    tileHolder.localPosition = clampedPos;
                }
            }
            // With decay 0.8, a momentum of 1 drops below 0.1 after 11 frames (0.8^11 ≈ 0.086) and
            // is then zeroed.
            momentumX *= 0.8f;
            if (!(Mathf.Abs(momentumX) >= 0.1f))
            {
                momentumX = 0;
                // Empty here; virtual so a subclass can react when coasting ends.
                momentumStopped();
            }
        }
        if (momentumY != 0)
        {
            Vector3 holderPos = tileHolder.localPosition;
            holderPos.y = tileHolder.localPosition.y + momentumY;
            tileHolder.localPosition = holderPos;
            // Vertical momentum decays more slowly, by 0.92 per frame, and has no clamping.
            momentumY *= 0.92f;
            if (!(Mathf.Abs(momentumY) >= 0.1f))
            {
                momentumY = 0;
                momentumStopped();
            }
        }
    }
    public virtual void momentumStopped()
    {
    }
    public virtual void unGrab(Vector2 v)
    {
        grabbed = false;
        // A pending tap completes on release even when snapping is disabled.
        if (tappableTiles && tapButton != null) FinishTap();
        if (!snapEnabled) return;
        const int DragThreshold = 50;
        float origDiff = default(float);
        if (!verticalSwipe) origDiff = (tileHolder.localPosition.x - origin.x);
        else origDiff = (origin.y - tileHolder.localPosition.y);
        // A drag of more than 50 units that leaves the same tile nearest still steps one tile.
        // Example: a +80 horizontal drag with NearestTile() == tSel snaps to PrevTile(); shorter
        // drags, or ones that change the nearest tile, snap to the nearest.
        if (NearestTile() == tSel && !(Mathf.Abs(origDiff) <= DragThreshold))
        {
            Debug.Log(("tsel is " + tSel));
            if (!(origDiff <= 0)) SnapToTile(PrevTile());
            else SnapToTile(NextTile());
        }
        else SnapToTile(NearestTile());
    }
    public virtual void setOrigin(Vector3 v)
    {
        origin.x = v.x;
        origin.y = v.y;
        origin.z = v.z;
    }
    /// <summary>
    /// Every raycast hit carrying a MenuButton gets its down state, and the last one found is kept
    /// in tapButton.
    /// </summary>
    public virtual void StartTapAt(Vector2 v)
    {
        Ray ray = Camera.main.ScreenPointToRay(v);
        RaycastHit[] hits = null;
        hits = Physics.RaycastAll(ray);
        Debug.Log(("raycast returned " + hits.Length) + " hits");
        for (int hitIndex = 0; hitIndex < hits.Length; ++ hitIndex)
        {
            RaycastHit hit = hits[hitIndex];
            MenuButton button = ((MenuButton)(((GameObject)(((Component)(hit.transform)).gameObject)).GetComponent(typeof(MenuButton))));
            if (button != null)
            {
                tapButton = button;
                tapButton.SetDownState();
            }
        }
    }
    /// <summary>
    /// Resets the pressed button and forgets it, so FinishTap on release does nothing.
    /// </summary>
    public virtual void AbortTap()
    {
        if (tapButton != null) tapButton.SetUpState();
        tapButton = null;
    }
    public virtual void FinishTap()
    {
        if (tapButton != null)
        {
            tapButton.SetUpState();
            tapButton.SwipeTileApply();
            tapButton = null;
        }
    }
    /// <summary>
    /// Starts ExternalPress as a coroutine for each MenuButton the ray hits.
    /// </summary>
    public virtual void TapAt(Vector2 v)
    {
        Debug.Log("TapAt");
        Ray ray = Camera.main.ScreenPointToRay(v);
        RaycastHit[] hits = null;
        hits = Physics.RaycastAll(ray);
        Debug.Log(("raycast returned " + hits.Length) + " hits");
        for (int hitIndex = 0; hitIndex < hits.Length; ++ hitIndex)
        {
            RaycastHit hit = hits[hitIndex];
            MenuButton button = ((MenuButton)(((GameObject)(((Component)(hit.transform)).gameObject)).GetComponent(typeof(MenuButton))));
            if (button != null) StartCoroutine_Auto(button.ExternalPress());
        }
    }
    public virtual void HighlightSelection()
    {
        Debug.Log("HighlightSelection");
        if (highlightObject != null) highlightObject.SetActive(true);
        // The true argument includes inactive children, so hidden highlight objects are found and
        // shown.
        Component[] highlights = (tileList[tSel] as Transform).gameObject.GetComponentsInChildren(typeof(MenuTileHighlight), true);
        for (int compIndex = 0; compIndex < highlights.Length; ++ compIndex)
        {
            highlights[compIndex].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The first pass clears tileList tiles; the second walks the raw tiles array up to its first
    /// null slot, which also covers tiles left out of tileList after a locked one.
    /// </summary>
    public virtual void UnHighlightAll()
    {
        if (highlightObject != null) highlightObject.SetActive(false);
        {
            Transform tile = null;
            IEnumerator tileEnumerator = UnityRuntimeServices.GetEnumerator(tileList);
            while (tileEnumerator.MoveNext())
            {
                object current = tileEnumerator.Current;
                // tileList stores objects, so each element is coerced to Transform.
                if (!(current is Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
                tile = (Transform)current;
                Component[] highlights = (((Component)(tile)).gameObject).GetComponentsInChildren(typeof(MenuTileHighlight), true);
                UnityRuntimeServices.Update(tileEnumerator, tile);
                for (int compIndex = 0; compIndex < highlights.Length; ++ compIndex)
                {
                    highlights[compIndex].gameObject.SetActive(false);
                }
            }
        }
        {
            Transform tile = null;
            Transform[] tileArray = tiles;
            for (int tileArrayIndex = 0; tileArrayIndex < tileArray.Length; ++ tileArrayIndex)
            {
                tile = tileArray[tileArrayIndex];
                if (null == tile)
                {
                    return;
                }
                Component[] highlights = (((Component)(tile)).gameObject).GetComponentsInChildren(typeof(MenuTileHighlight), true);
                for (int compIndex = 0; compIndex < highlights.Length; ++ compIndex)
                {
                    highlights[compIndex].gameObject.SetActive(false);
                }
            }
        }
    }
    public virtual void Main()
    {
    }
}
