/*
 * Models one block in a column. A caller moves it down each step with fallAtSpeed or stasisFall,
 * passing the block beneath, and it lands on that block or on globalFloor. When it lands on a
 * same-coloured block it becomes that block's childBlock, and the whole linked chain fuses.
 * Pressing a coloured block with a matching link explodes the chain and reports the count.
 * Pressing an empty block takes the next preview colour. An exploding block sets deleteMe after a
 * short timer. myColor selects a ColorManager colour, and styleState selects an atlas frame.
 */
using UnityEngine;

[System.Serializable]
public class BlockClass : MonoBehaviour
{
	//ALL MY VARIABLES
	
	//static variables
	public static float globalFloor = -504.0f;
	public static int gBlockHeight = 77;
	public static int nextColor = 1;
	/// <summary>
	/// Colour 0 marks an empty block. Empty blocks take a colour when pressed and turn dead when
	/// they land in fallAtSpeed.
	/// </summary>
	public static int colorClear = 0;
	/// <summary>
	/// Dead blocks ignore presses, never link to neighbours and explode without a pop effect.
	/// </summary>
	public static int colorDead = 100;
	
	public bool deleteMe = false;
	public bool exploding = false;
	/// <summary>
	/// Counts down from BlockAnimPop.popAnimLength while exploding; deleteMe is set when it reaches
	/// zero.
	/// </summary>
	private float explodeTimer;
	/// <summary>
	/// childBlock is the linked block above this one, and parentBlock is the linked block below.
	/// The two links are set together on landing.
	/// </summary>
	public BlockClass childBlock;
	public BlockClass parentBlock;
	public exSprite bSprite;
	public exSprite selectedSprite;
	public BlockAnimPop popAnimPrefab;
	public BlockAnimFill fillAnimPrefab;
	private bool pressQueued = false;
	public ColorPreview previews;
	public float targetScaleX = 1;
	public float targetScaleY = 1;
	public int myColor;
	public bool isSelected;
	/// <summary>
	/// Collider bottom and top in local space. The fall methods write these through setColliderMinY
	/// and setColliderMaxY, and updateColliderSize applies them.
	/// </summary>
	private float lColMinY = -0.5f;
	private float lColMaxY = 0.5f;
	/// <summary>
	/// Added below minY and above maxY, so touching blocks are spaced 12 units apart edge to edge.
	/// </summary>
	private int bufferPixels = 6;

	/// <summary>
	/// Once set, fallAtSpeed uses collapseSpeed instead of fallSpeed.
	/// </summary>
	private bool collapse;
	/// <summary>
	/// Set by a press and cleared on the next landing, so only landings after that one post the
	/// extra fused message in fallAtSpeed.
	/// </summary>
	private bool firstFall;

	public bool stationary;

	public bool inStasis;
	
	public bool isFused;
	public bool isMassive;
	public bool isSupermassive;

	public ColorManager colorManager;

	public BlockStyleManager blockStyleManager;

	public StyleStates styleState = StyleStates.Empty;

	//INTERFACE
	
	public void Start()
	{
		// Starts narrower than targetScaleX, so AnimToTargets eases the block out to full width.
		float scale = 0.9f;
		Vector3 localScale = transform.localScale;
		localScale.x = scale;
		transform.localScale = localScale;
		Messenger.instance.Listen("colors", this);
	}

	public void Awake()
	{
		// The managers must be found before UpdateToStyleState, which reads
		// blockStyleManager.currentStyle.
		colorManager = FindObjectOfType<ColorManager>();
		blockStyleManager = FindObjectOfType<BlockStyleManager>();
		styleState = StyleStates.Empty;
		UpdateToStyleState();
		applyColor();
	}

	public void Update()
	{	
		// Lookups are retried each frame in case a manager did not yet exist when Awake ran.
		if (colorManager == null)
			colorManager = FindObjectOfType<ColorManager>();
		if (blockStyleManager == null)
			blockStyleManager = FindObjectOfType<BlockStyleManager>();

		// While exploding, the scale easing stops and the block only waits for its timer.
		if (exploding)
		{
			explodeTimer -= Time.deltaTime;
			if (explodeTimer <= 0)
				explodeFinished();
		}
		else
			AnimToTargets();
	}

	/// <summary>
	/// Returns a block to a fresh empty state and shows again the sprite that AnimExplode hid.
	/// </summary>
	public void ResetEverything()
	{
		colorManager = FindObjectOfType<ColorManager>();
		blockStyleManager = FindObjectOfType<BlockStyleManager>();
		deleteMe = false;
		exploding = false;
		bSprite.gameObject.SetActive(true);
		pressQueued = false;
		targetScaleX = 1.0f;
		targetScaleY = 1.0f;
		myColor = 0;
		isSelected = false;
		collapse = false;
		firstFall = false;
		stationary = false;

		inStasis = false;

		isFused = false;
		isMassive = false;
		isSupermassive = false;

		styleState = StyleStates.Empty;

		UpdateToStyleState();
		applyColor();
	}
	
	public void OnClickDown()
	{
		print("OnClickDown");
		wasPressed();
	}
	
	public void OnClickUp()
	{
	}
	
	public void wasPressed()
	{
		if (exploding) return;
		print("wasPressed");
		if (getColor() == colorDead) return;
		if (!collapse)
		{
			collapse = true;
			firstFall = true;
		}
		// For example, with three red blocks linked, pressing the middle one gives 1 from
		// explodeParents, 1 from explodeChildren and 1 for itself, a total of 3.
		if (myColor != colorClear)
		{
			bool test = false;
			int blocksExploded = 0;
			if (parentBlock != null)
			{
				if (parentBlock.getColor() == getColor())
				{
					blocksExploded += explodeParents();
					test = true;
				}
			}
			if ( childBlock != null)
			{
				if (childBlock.getColor() == getColor())
				{
					blocksExploded += explodeChildren();
					test = true;
				}
			}
			if (test)
			{
				blocksExploded += 1;
				explodeSelf();
				bool isSelectedBlock = false;
				new MessageBlocksExploded(blocksExploded, getColor(), isSelectedBlock, minY(), maxY());
			}
			
		}
		else	
			popColor();
	}

	public BlockClass getParent()
	{
		return parentBlock;
	}

	public BlockClass getChild()
	{
		return childBlock;
	}

	/// <summary>
	/// Recurses to the bottom of the chain first, so blocks explode bottom-up. The return value is
	/// the number of blocks below this one.
	/// </summary>
	public int explodeParents()
	{
		if (parentBlock != null)
		{
			int parentsTotal = parentBlock.explodeParents();
			parentBlock.explodeSelf();
			return parentsTotal + 1;
		}
		return 0;
	}

	public int explodeChildren()
	{
		if (childBlock != null)
		{
			int childrenTotal = childBlock.explodeChildren();
			childBlock.explodeSelf();
			return childrenTotal + 1;
		}
		return 0;
	}

	public void explodeSelf()
	{
		AnimExplode();
	}

	public void explodeFinished()
	{
		deleteMe = true;
	}

	/// <summary>
	/// Fuses every block in the linked chain and then posts a single MessageBlocksFused.
	/// </summary>
	public void FusePropagated()
	{
		FuseParents();
		FuseChildren();
		FuseSelf();
		new MessageBlocksFused(getColor());
	}

	public void FuseSelf()
	{
		isFused = true;
		styleState = StyleStates.Fused;
		UpdateToStyleState();
		AnimFuse();
		// Chain length includes this block. For example, 5 linked blocks make each block massive,
		// 6 or more make it supermassive, and 2 or 3 are only fused.
		int childCount = 1 + GetChildCount() + GetParentCount();
		if (childCount >= 6)
			SetSuperMassive();
		else if (childCount >= 4)
			SetMassive();
	}

	/// <summary>
	/// SetMassive and SetSuperMassive each clear the other flag, so at most one of the two is true.
	/// </summary>
	public void SetMassive()
	{
		isMassive = true;
		isSupermassive = false;
	}

	public void SetSuperMassive()
	{
		isSupermassive = true;
		isMassive = false;
	}

	/// <summary>
	/// Walks the childBlock links upward to the end of the chain; GetParentCount walks downward the
	/// same way.
	/// </summary>
	public int GetChildCount()
	{
		int count = 0;
		BlockClass curBlock = childBlock;
		while (curBlock != null)
		{
			count += 1;
			curBlock = curBlock.childBlock;
		}
		return count;
	}

	public int GetParentCount()
	{
		int count = 0;
		BlockClass curBlock = parentBlock;
		while (curBlock != null)
		{
			count += 1;
			curBlock = curBlock.parentBlock;
		}
		return count;
	}

	public void FuseChildren()
	{
		if (childBlock != null)
		{
			childBlock.FuseChildren();
			childBlock.FuseSelf();
		}
	}

	public void FuseParents()
	{
		if (parentBlock != null)
		{
			parentBlock.FuseParents();
			parentBlock.FuseSelf();
		}

	}

	public void selectParents(bool sel)
	{
		if (parentBlock != null)
		{
			parentBlock.selectParents(sel);
			parentBlock.selectSelf(sel);
		}
	}

	public void selectChildren(bool sel)
	{
		if (childBlock != null)
		{
			childBlock.selectChildren(sel);
			childBlock.selectSelf(sel);
		}
	}

	public void selectSelf(bool sel)
	{
		isSelected = sel;
		if (isSelected)
			selectedSprite.active = true;
		else
			selectedSprite.active = false;
	}
	
	public void selectPropagated(bool sel)
	{
		selectParents(sel);
		selectChildren(sel);
		selectSelf(sel);
	}
	
	/// <summary>
	/// A block can be selected only if it is not already selected and Clickable allows it.
	/// </summary>
	public bool canSelect()
	{
		if (getSelected() == false)
			return Clickable();
		else 
			return false;
	}
	
	/// <summary>
	/// Empty blocks are always clickable. A coloured block is clickable only when its linked
	/// neighbour above or below has the same colour.
	/// </summary>
	public bool Clickable()
	{
		if (getColor() == 0)
			return true;
		if (parentBlock != null)
			if (parentBlock.getColor() == getColor())
				return true;
		if (childBlock != null)
			if (childBlock.getColor() == getColor())
				return true;
		return false;
	}
	
	public bool getSelected()
	{
		return isSelected;
	}

	/// <summary>
	/// The forced 1.1 scale from AnimPopColor is eased back to target by AnimToTargets on later
	/// frames.
	/// </summary>
	public void popColor()
	{
		setColor(previews.popColor());
		new MessageBlocksNewColor(getColor());
		AnimPopColor();
	}

	/// <summary>
	/// Each frame closes 40% of the remaining gap, so the speed depends on frame rate. For example,
	/// scale 1.1 with target 1 becomes 1.06 and then 1.036.
	/// </summary>
	public void AnimToTargets()
	{
		float animSpeed = 0.4f;
		Vector3 localScale = transform.localScale;
		localScale.x = localScale.x + (targetScaleX - localScale.x) * animSpeed;
		localScale.y = localScale.y + (targetScaleY - localScale.y) * animSpeed;
		transform.localScale = localScale;
	}
	
	public void AnimPopColor()
	{
		float scale = 1.1f;
		Vector3 localScale = transform.localScale;
		localScale.y = scale;
		scale = 1.1f;
		localScale.x = scale;
		transform.localScale = localScale;
	}
	
	/// <summary>
	/// Hiding the sprite makes the block vanish at once. Only the spawned pop effect, placed 0.2
	/// further along z, stays visible.
	/// </summary>
	public void AnimExplode()
	{	
		bSprite.gameObject.SetActive(false);
		explodeTimer = BlockAnimPop.popAnimLength;
		exploding = true;
		
		if (myColor != colorDead)
		{
			BlockAnimPop animPopColorInstance = (BlockAnimPop)Instantiate(popAnimPrefab, gameObject.transform.position, gameObject.transform.rotation);
			Vector3 localPosition = animPopColorInstance.gameObject.transform.localPosition;
			float newZ = localPosition.z + 0.2f;
			localPosition.z = newZ;
			animPopColorInstance.gameObject.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// The net effect sets y to targetScaleY and x to 0.85. Resetting targetScaleX to 1 then lets
	/// AnimToTargets widen the block again.
	/// </summary>
	public void AnimFuse()
	{
		float newScale = targetScaleX;
		Vector3 localScale = transform.localScale;
		localScale.x = newScale;
		newScale = targetScaleY;
		localScale.y = newScale;
		newScale = 0.85f;
		localScale.x = newScale;
		transform.localScale = localScale;
		targetScaleX = 1;
	}

	public void destroySelf()
	{

	}
	
	public bool didExplode()
	{
		if (deleteMe == true)
			return true;
		return false;
	}
	
	/// <summary>
	/// Snaps the block in one step instead of moving it gradually like the fall methods.
	/// </summary>
	public void dropToNextBlock(BlockClass nextDown)
	{
		collapse = true;
		if (nextDown != null)
			moveToMinY(nextDown.maxY());
		else
			moveToMinY(globalFloor);
	}

	private void moveDownBy(float amount)
	{
		Vector3 localPosition = transform.localPosition;
		localPosition.y -= amount;
		transform.localPosition = localPosition;
	}
	
	/// <summary>
	/// Moves the block down by a fixed amount on each call. On overlap it snaps onto nextDown or
	/// the floor, turns an empty block dead, and links and fuses with a same-coloured block that
	/// has no child yet. It then splits the gap between the two colliders.
	/// </summary>
	public void fallAtSpeed(float fallSpeed, float collapseSpeed, BlockClass nextDown)
	{
		float newSpeed = fallSpeed;
		stationary = false;
		if (collapse == true)
		{
			newSpeed = collapseSpeed;
		}
		if (nextDown != null)
		{
			moveDownBy(newSpeed);
			if (minY() < nextDown.maxY())
			{ 
				// The block counts as stationary only while the block beneath is not marked for
				// deletion.
				if (nextDown.deleteMe == false)
					stationary = true;
				moveToMinY(nextDown.maxY());
				collapse = true;
				if (getColor() == colorClear)
					setColor(colorDead);
				if (nextDown.childBlock == null)
				{
					if (nextDown.getColor() != colorClear && nextDown.getColor() != colorDead)
					{
						if (nextDown.getColor() == getColor())
						{
							nextDown.childBlock = this;
							parentBlock = nextDown;
							if (getSelected() || nextDown.getSelected())
								selectPropagated(true);
							// After a landing that is not the first one after a press, this
							// message is posted in addition to the one from FusePropagated.
							if (!firstFall)
								new MessageBlocksFused(getColor());
							FusePropagated();
						}
					}
				}
				firstFall = false;
			}
		}
		else
		{
			moveDownBy(newSpeed);
			if (minY() < globalFloor)
			{ 
				stationary = true;
				moveToMinY(globalFloor);
				collapse = true;
				if (getColor() == colorClear)
					setColor(colorDead);
			}
		}

		float dif;
		if (nextDown == null)
			setColliderMinY(globalFloor);
		else
		{
			// This is the midpoint between this block's bottom and the top of the block below. For
			// example, minY 100 and nextDown.maxY 80 give 90, and both colliders are set to meet
			// there.
			dif = minY() - ((minY() - nextDown.maxY()) / 2);
			setColliderMinY(dif);
			nextDown.setColliderMaxY(dif);
		}

		updateColliderSize();
		updateFuseState();
	}
		
	/// <summary>
	/// Always moves at collapseSpeed. An empty block, or one above a block in stasis, stops 20
	/// units above the support and sets inStasis. inStasis is cleared at the start of each call.
	/// Unlike fallAtSpeed, this method never turns a landed empty block dead and never resizes
	/// colliders.
	/// </summary>
	public void stasisFall(float fallSpeed, float collapseSpeed, BlockClass nextDown)
	{
		float newSpeed = fallSpeed;
		int spaceSize = 20;
		stationary = false;

		newSpeed = collapseSpeed;

		inStasis = false;

		if (nextDown != null)
		{
			moveDownBy(newSpeed);

			if (getColor() == colorClear || nextDown.inStasis)
			{
				if (minY() < nextDown.maxY() + spaceSize)
				{ 
				
						moveToMinY(nextDown.maxY() + spaceSize);
						inStasis = true;
						if (nextDown.deleteMe == false)
							stationary = true;
					
				}
			}
			
			// Only blocks that were not held above the 20-unit gap reach this overlap check,
			// because a held block sits above nextDown.maxY.
			if (minY() < nextDown.maxY())
			{
				if (nextDown.deleteMe == false)
					stationary = true;
				moveToMinY(nextDown.maxY());
				collapse = true;
				
				if (nextDown.childBlock == null)
				{
					if (nextDown.getColor() != colorClear && nextDown.getColor() != colorDead)
					{
						if (nextDown.getColor() == getColor())
						{
							nextDown.childBlock = this;
							parentBlock = nextDown;
							if (getSelected() || nextDown.getSelected())
								selectPropagated(true);
							if (!firstFall)
								new MessageBlocksFused(getColor());
							FusePropagated();
						}
					}
				}
				firstFall = false;
			}
		}
		else
		{
			moveDownBy(newSpeed);
			if (getColor() == colorClear)
			{
				if (minY() < globalFloor + spaceSize)
				{ 
						moveToMinY(globalFloor + spaceSize);
						inStasis = true;
						stationary = true;
					
				}
			}

			if (minY() < globalFloor)
			{
				stationary = true;
				moveToMinY(globalFloor);
				collapse = true;
			}
		}
		updateFuseState();
	}

	/// <summary>
	/// A fused block that has lost both links goes back to Single, unless it is empty or dead.
	/// </summary>
	public void updateFuseState()
	{
		if (styleState == StyleStates.Fused)
		{
			if (!childBlock)
			{
				if (!parentBlock)
				{
					if (myColor != 0 && myColor != colorDead)
					{
						styleState = StyleStates.Single;
						isFused = false;
						isMassive = false;
						isSupermassive = false;
						UpdateToStyleState();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Any colour change resets styleState, so a fused block shows as Single again.
	/// </summary>
	public void setColor(int newColor)
	{
		print("setting color " + newColor);
		myColor = newColor;

		if (newColor == 0)
			styleState = StyleStates.Empty;
		else if (newColor == colorDead)
			styleState = StyleStates.Dead;
		else
			styleState = StyleStates.Single;

		UpdateToStyleState();
		applyColor();
	}
	
	public void OnEnable()
	{
		applyColor();
	}

	/// <summary>
	/// Indexes 1 to 6 read colorManager, so colorManager must be set for them. Colour 0, colorDead
	/// and any other value give white.
	/// </summary>
	public void applyColor()
	{
		int k = myColor;
		Color color = Color.white;
		if (k == 0)
			color = Color.white;
		else if (k == 1)
			color = colorManager.color1;
		else if (k == 2)
			color = colorManager.color2;
		else if (k == 3)
			color = colorManager.color3;
		else if (k == 4)
			color = colorManager.color4;
		else if (k == 5)
			color = colorManager.color5;
		else if (k == 6)
			color = colorManager.color6;
		else
			color = Color.white;

		bSprite.color = color;
	}
	
	public int getColor()
	{
		return myColor;
	}
	
	public bool isEmpty()
	{
		if (myColor == colorClear)
			return true;
		return false;
	}
	
	/// <summary>
	/// parentBlock must not be null when this is called.
	/// </summary>
	public void snapToParent()
	{
		moveToMinY(parentBlock.maxY());
	}
	
	/// <summary>
	/// For example, with world y 100, a mesh bottom of -38.5 and y scale 1, this returns 100 - 38.5
	/// - 6 = 55.5.
	/// </summary>
	public float minY()
	{
		Mesh mesh = GetComponentInChildren<MeshFilter>().mesh;
		return transform.position.y + mesh.bounds.min[1] * transform.localScale.y - bufferPixels;
	}
	
	public float maxY()
	{
		Mesh mesh = GetComponentInChildren<MeshFilter>().mesh;
		return transform.position.y + mesh.bounds.max[1] * transform.localScale.y + bufferPixels;
	}
	
	/// <summary>
	/// Unlike minY and maxY, this applies no scale and no buffer.
	/// </summary>
	public float centerY()
	{
		Mesh mesh = GetComponentInChildren<MeshFilter>().mesh;
		return transform.position.y + mesh.bounds.center[1];
	}
	
	/// <summary>
	/// The result includes the buffer on both ends, which adds 12 units to the scaled mesh height.
	/// </summary>
	public float getHeight()
	{
		return maxY() - minY();
	}
	
	public void moveToMinY(float newY)
	{
		Mesh mesh = GetComponentInChildren<MeshFilter>().mesh;
		
		// Places the bottom of the mesh one buffer above newY, so minY() returns newY.
		float tempy = newY - mesh.bounds.min[1] * transform.localScale.y + bufferPixels;
		
		Vector3 position = transform.position;
		position.y = tempy;
		transform.position = position;
	}
	
	public void setPreviews(ColorPreview p)
	{
		previews = p;
	}
	
	public bool onGround()
	{
		return basicallyNextTo(minY(), globalFloor);
	}
	
	/// <summary>
	/// Converts a world-space y into this block's local space for the collider.
	/// </summary>
	public void setColliderMaxY(float maxY)
	{
		Vector3 newMaxVector = transform.InverseTransformPoint(new Vector3(0, maxY, 0));
		lColMaxY = newMaxVector[1];
	}
	
	public void setColliderMinY(float minY)
	{
		Vector3 newMinVector = transform.InverseTransformPoint(new Vector3(0, minY, 0));
		lColMinY = newMinVector[1];
	}
	
	/// <summary>
	/// For example, lColMinY -0.5 and lColMaxY 0.7 give a collider height of 1.2 with its centre at
	/// 0.1.
	/// </summary>
	public void updateColliderSize()
	{
		float tMin = lColMinY;
		float t = lColMaxY - lColMinY;
		float currentCenter = tMin + t / 2; // center of collider in local space
		
		BoxCollider collider = GetComponentInChildren<BoxCollider>();
		if (collider)
		{
			Vector3 size = collider.size;
			size.y = t;
			collider.size = size;
			Vector3 center = collider.center;
			center.y = currentCenter;
			collider.center = center;
		}
	}
	
	/// <summary>
	/// Uses a tolerance of 0.001 so that floating-point positions left by moveToMinY still compare
	/// as equal.
	/// </summary>
	public static bool basicallyNextTo(float v1, float v2)
	{
		if (Mathf.Abs(v1 - v2) < 0.001f)
		{
			return true;
		}
		return false;
	}
	
	public void _ColorsUpdated(MessageColorsUpdated msg)
	{
		applyColor();
		Debug.Log("MESSAGECOLORSUPDATED RECEIVED");
	}

	public void UpdateStyleFromManager()
	{

	}

	/// <summary>
	/// Frame 0 is Empty, 1 is Single, 2 is Fused, Massive and Supermassive, and 3 is Dead. Frames
	/// come from the current style's atlas.
	/// </summary>
	public void UpdateToStyleState()
	{
		exSprite blockRef = blockStyleManager.currentStyle;
		if (styleState == StyleStates.Dead)
		{
			bSprite.SetSprite(blockRef.atlas, 3, true);
		}
		else if (styleState == StyleStates.Empty)
		{
			bSprite.SetSprite(blockRef.atlas, 0, true);
		}
		else if (styleState == StyleStates.Single)
		{
			bSprite.SetSprite(blockRef.atlas, 1, true);
		}
		else if (styleState == StyleStates.Fused)
		{
			bSprite.SetSprite(blockRef.atlas, 2, true);
		}
		else if (styleState == StyleStates.Massive)
		{
			bSprite.SetSprite(blockRef.atlas, 2, true);
		}
		else if (styleState == StyleStates.Supermassive)
		{
			bSprite.SetSprite(blockRef.atlas, 2, true);
		}
		applyColor();
	}
}
