/*
 * Lets the player edit the RGB colour of four sprite blocks with up/down buttons. The
 * Block*Selected methods pick a block and the *Pressed methods pick a button. Update then steps
 * the chosen channel while that button is held, and copies the result into a ColorManager found in
 * Start, if there is one. Block0 to block3 map in reverse order to the manager's colours 4 to 1.
 * On-screen numbers show the selected block's channels as integers from 0 to 255.
 */
using UnityEngine;

[System.Serializable]
public class ColorDesigner : MonoBehaviour {
	
	public SpriteRenderer block0;
	public SpriteRenderer block1;
	public SpriteRenderer block2;
	public SpriteRenderer block3;

	
	public MenuButton redUpButton;
	public MenuButton redDownButton;
	public TextMesh redText;
	
	public MenuButton greenUpButton;
	public MenuButton greenDownButton;
	public TextMesh greenText;
	
	public MenuButton blueUpButton;
	public MenuButton blueDownButton;
	public TextMesh blueText;
	
	private SpriteRenderer currentSprite;
	private MenuButton currentButton;
	
	private ColorManager colorManager;
	
	public ColorDesigner () {
		currentSprite = block0;
	}
	
	public void Start () {
		
		// This may find no manager; every later use of the manager is guarded, so editing still
		// works on the blocks alone.
		colorManager = (ColorManager)FindObjectOfType(typeof(ColorManager));
		LoadTestColors();

		UpdateDisplayNumbers();
	}
	
	//Prints all the color values of each block to the console.
	public void PrintColors(){
		
		print(block0.color.r + "," + block0.color.g + "," + block0.color.b);
		print(block1.color.r + "," + block1.color.g + "," + block1.color.b);
		print(block2.color.r + "," + block2.color.g + "," + block2.color.b);
		print(block3.color.r + "," + block3.color.g + "," + block3.color.b);
	}
	
	/// <summary>
	/// Block0 takes testColor4, down to block3 taking testColor1; does nothing without a manager.
	/// </summary>
	public void LoadTestColors(){
		
		if(colorManager != null){
			block0.color = colorManager.testColor4;
			block1.color = colorManager.testColor3;
			block2.color = colorManager.testColor2;
			block3.color = colorManager.testColor1;
		}
	}
	
	public void LoadCurrentColors(){
		if(colorManager != null){
			// The manager first copies its current colours into the test slots, so the blocks then
			// show the current palette.
			colorManager.LoadCurrentToTest();
			LoadTestColors();
		}
	}
	
	public void Update(){
		
		// Nothing changes until both a block and a button have been chosen.
		if(currentSprite == null || currentButton == null)return;
		
		// The chosen button stays recorded after release; the colour moves only on frames where it
		// reports being held, by one step per frame.
		if(currentButton.IsButtonDown()){
		
			Color tempColor = currentSprite.color;
		
			// Each step is one 8-bit unit, clamped to 0..1: a red of 0.5 becomes about 0.5039, and
			// the display goes from 127 to 128.
			if(currentButton == redUpButton)tempColor.r = Mathf.Clamp(tempColor.r + 1 / 255.0f, 0, 1);
			else if(currentButton == redDownButton)tempColor.r = Mathf.Clamp(tempColor.r - 1 / 255.0f, 0, 1);
			else if(currentButton == greenUpButton)tempColor.g = Mathf.Clamp(tempColor.g + 1 / 255.0f, 0, 1);
			else if(currentButton == greenDownButton)tempColor.g = Mathf.Clamp(tempColor.g - 1 / 255.0f, 0, 1);
			else if(currentButton == blueUpButton)tempColor.b = Mathf.Clamp(tempColor.b + 1 / 255.0f, 0, 1);
			else if(currentButton == blueDownButton)tempColor.b = Mathf.Clamp(tempColor.b - 1 / 255.0f, 0, 1);
			
			currentSprite.color = tempColor;
			
			// Writes both the test slot and the live slot that mirror this block.
			if(colorManager != null){
				if(currentSprite == block0)
				{
					colorManager.testColor4 = tempColor;
					colorManager.color4 = tempColor;
				}
				if(currentSprite == block1){
					colorManager.testColor3 = tempColor;
					colorManager.color3 = tempColor;
				}
				if(currentSprite == block2){
					colorManager.testColor2 = tempColor;
					colorManager.color2 = tempColor;
				}
				if(currentSprite == block3){
					colorManager.testColor1 = tempColor;
					colorManager.color1 = tempColor;
				}
					
			}
		}
	
		// Runs every frame, even without a press.
		UpdateDisplayNumbers();
	}
	
	//Updates the numbers on screen that say what the current value of the RGB values are.
	public void UpdateDisplayNumbers(){
		if(currentSprite == null) return;
		
		Color currentColor = currentSprite.color;
		
		// Truncates rather than rounds, so 0.999 shows as 254.
		int redValue = (int)(currentColor.r * 255);
		redText.text = "" + redValue;
		
		int greenValue = (int)(currentColor.g * 255);
		greenText.text = "" + greenValue;
			
		int blueValue = (int)(currentColor.b * 255);
		blueText.text = "" + blueValue;
	}
	
	/// <summary>
	/// These only record the button; Update applies it.
	/// </summary>
	public void RedUpPressed(){ currentButton = redUpButton; }
	public void RedDownPressed(){ currentButton = redDownButton; }
	public void GreenUpPressed(){ currentButton = greenUpButton; }
	public void GreenDownPressed(){ currentButton = greenDownButton; }
	public void BlueUpPressed(){ currentButton = blueUpButton; }
	public void BlueDownPressed(){ currentButton = blueDownButton;}
	
	/// <summary>
	/// Refreshes the numbers at once for the newly chosen block.
	/// </summary>
	public void Block0Selected(){ 
		currentSprite = block0;
		UpdateDisplayNumbers();
	}
	public void Block1Selected(){ 
		currentSprite = block1;
		UpdateDisplayNumbers();
	}
	public void Block2Selected(){ 
		currentSprite = block2;
		UpdateDisplayNumbers();
	}
	public void Block3Selected(){ 
		currentSprite = block3;
		UpdateDisplayNumbers();
	}
	

	
}
