/*
 * Keeps the game's six block colors and a dead-block color, picks them from named palettes and
 * stores them in PlayerPrefs. On Awake it either reads saved colors back with LoadColors or, on a
 * first run, applies the default palette. SetColorsByName looks a palette up with GetColorsByName
 * and hands it to SetColorsFromSet. That calls SetColors, which writes the fields and then calls
 * SaveColors, so the "colorsSaved" flag is set for the next start. The test colors let
 * GetColorsByName build a "Test" palette from values copied in by LoadCurrentToTest.
 */
using UnityEngine;

[System.Serializable]
public class ColorManager : MonoBehaviour {
	
	/// <summary>
	/// These inspector defaults are replaced in Awake, either by saved values or by the fallback
	/// palette from GetColorsByName.
	/// </summary>
	public Color color1 = Color.blue;
	public Color color2 = Color.cyan;
	public Color color3 = Color.green;
	public Color color4 = Color.yellow;
	public Color color5 = Color.magenta;
	public Color color6 = Color.red;
	/// <summary>
	/// colorDead is overwritten with a fixed translucent grey in Awake and again in every SetColors
	/// call, whatever was stored or passed in.
	/// </summary>
	public Color colorDead = Color.black;
		
	public bool loadFromPrefs = false;
	
	/// <summary>
	/// Scratch colors for the "Test" palette: GetColorsByName converts them to Color32 for its
	/// first four slots, and LoadCurrentToTest fills them from the live colors.
	/// </summary>
	public Color testColor1 = Color.white;
	public Color testColor2 = Color.white;
	public Color testColor3 = Color.white;
	public Color testColor4 = Color.white;
	
	
	/// <summary>
	/// Copies only the first four live colors; slots five and six of the "Test" palette stay fixed
	/// in GetColorsByName.
	/// </summary>
	public virtual void LoadCurrentToTest(){
		testColor1 = color1;
		testColor2 = color2;
		testColor3 = color3;
		testColor4 = color4;	
	}
	
	public virtual void Awake() {
		// FindObjectsOfType counts this instance too, so more than one result means another
		// ColorManager is already present and this game object is destroyed.
		if (FindObjectsOfType(typeof(ColorManager)).Length > 1)
			Destroy(gameObject);
			
		// Color32 channels are bytes divided by 255 on conversion, so (200,200,200,180) becomes
		// about (0.78, 0.78, 0.78, 0.71), a light grey at roughly 70% opacity.
		colorDead = new Color32(200,200,200,180);
		
		// GetInt returns 0 for a missing key, so a first run takes the else branch. SetColors then
		// saves, which stores 1 here and sends later starts down the LoadColors path.
		if (PlayerPrefs.GetInt("colorsSaved") == 1) {
			LoadColors();
		} else {
			// "Default" has no branch in GetColorsByName, so it gets the fallback set at the end
			// of that method.
			SetColorsByName("Default");
		}
	}
	
	/// <summary>
	/// Each name returned here, like every name in GetActiveSets, has a matching branch in
	/// GetColorsByName.
	/// </summary>
	public virtual string[] GetFreeFloatingSets() {
		string[] stringArray = default(string[]);
		// UnityScript's Array is converted to a typed string[] through ToBuiltin.
		stringArray = (string[]) new UnityScript.Lang.Array("Colorblind").ToBuiltin(typeof(string));
		return stringArray;
	}
	
	/// <summary>
	/// These strings must match the branches in GetColorsByName exactly, because an unmatched name
	/// silently gets the fallback set.
	/// </summary>
	public virtual string[] GetActiveSets() {
		string[] stringArray = default(string[]);
		stringArray = (string[]) new UnityScript.Lang.Array(new object[]
						                                    {
						                                        "ShibuyaDay",
						                                        "ShibuyaNight",
																"BokehGreen",
																"CloudRays",
																"StarryMountain",
																"Rainfall",
																"Blossoms",
																"Disco",
																"OuterSpace",
																"Sumo",
						                                        "Greenscreen",
																"StarryEyes"
						                                    }
		                                    ).ToBuiltin(typeof(string));
		return stringArray;
	}

	/// <summary>
	/// Reads only the six block colors. colorDead is saved by SaveColors but is not read back here,
	/// and Awake has already set it.
	/// </summary>
	public virtual void LoadColors() {
		color1 = LoadColor("blockColor1");
		color2 = LoadColor("blockColor2");
		color3 = LoadColor("blockColor3");
		color4 = LoadColor("blockColor4");
		color5 = LoadColor("blockColor5");
		color6 = LoadColor("blockColor6");
	}

	/// <summary>
	/// Rebuilds one color from four float keys, each formed as name plus "_R", "_G", "_B" or "_A",
	/// such as "blockColor1_R". new Color() starts all channels at zero, so a missing key yields 0
	/// for that channel and a wholly missing color comes back as transparent black.
	/// </summary>
	public virtual Color LoadColor(string name) {
		Color c = new Color();
		c.r = PlayerPrefs.GetFloat((name + "_R"),c.r);
		c.g = PlayerPrefs.GetFloat((name + "_G"),c.g);
		c.b = PlayerPrefs.GetFloat((name + "_B"),c.b);
		c.a = PlayerPrefs.GetFloat((name + "_A"),c.a);

		return c;
	}

	/// <summary>
	/// The flag written first here is what Awake checks to choose between loading saved colors and
	/// applying the default palette.
	/// </summary>
	public virtual void SaveColors() {
		PlayerPrefs.SetInt("colorsSaved", 1);
		SaveColor("blockColor1",color1);
		SaveColor("blockColor2",color2);
		SaveColor("blockColor3",color3);
		SaveColor("blockColor4",color4);
		SaveColor("blockColor5",color5);
		SaveColor("blockColor6",color6);
		SaveColor("blockColorDead",colorDead);
	}
	
	/// <summary>
	/// Uses the same key scheme as LoadColor; the suffixes in both methods must stay identical for
	/// a value to round-trip.
	/// </summary>
	public virtual void SaveColor(string name, Color c) {
		PlayerPrefs.SetFloat((name + "_R"),c.r);
		PlayerPrefs.SetFloat((name + "_G"),c.g);
		PlayerPrefs.SetFloat((name + "_B"),c.b);
		PlayerPrefs.SetFloat((name + "_A"),c.a);
	}

	/// <summary>
	/// Used by SetColorsByName and ColorSetButton. Only the set's six block colors are passed on
	/// with a fixed grey, so cSet.cDead is never used.
	/// </summary>
	public virtual void SetColorsFromSet(ColorSet cSet) {
		Debug.Log("ColorManager SetColorsFromSet");
		// c1 is a Color32, so these channels print as bytes from 0 to 255, not as 0 to 1 floats.
		Debug.Log(string.Empty + cSet.c1.r + " " + cSet.c1.g + " " + cSet.c1.b + " " + cSet.c1.a);
		SetColors(cSet.c1, cSet.c2, cSet.c3, cSet.c4, cSet.c5, cSet.c6, (new Color32(200,200,200,180)));
	}
	
	/// <summary>
	/// Color32 arguments from a ColorSet convert implicitly to Color here. The cD argument is not
	/// read; colorDead is always reset to the fixed grey.
	/// </summary>
	public virtual void SetColors(Color c1, Color c2, Color c3, Color c4,Color c5, Color c6, Color cD) {
		color1 = c1;
		color2 = c2;
		color3 = c3;
		color4 = c4;
		color5 = c5;
		color6 = c6;
		colorDead = new Color32(200,200,200,180);
		// The MessageColorsUpdated object is constructed and its reference is discarded, so any
		// effect it has comes from its constructor alone.
		new MessageColorsUpdated();
		// Saving last means every palette change, including the first-run default applied from
		// Awake, is persisted and sets the "colorsSaved" flag.
		SaveColors();
	}
	
	/// <summary>
	/// Compares the name against each palette in turn, top to bottom, using exact, case-sensitive
	/// string equality, and returns the first match. Any other name, including "Default", null or
	/// an empty string, reaches the fallback at the end. Every set uses alpha 255 and carries the
	/// current colorDead as its seventh color.
	/// </summary>
	public virtual ColorSet GetColorsByName(string s) {
		// alpha is cast to byte in every Color32 below; 255 is fully opaque.
		int alpha = 255;
		string _switch1 = s;
		if (_switch1 == "ShibuyaDay")
		{
			return  new ColorSet(
						new Color32(24,219,0,(byte)alpha), 
						new Color32(95,230,255,(byte)alpha), 
						new Color32(255,210,34,(byte)alpha), 
						new Color32(24,75,184,(byte)alpha),
						new Color32(222,0,222,(byte)alpha),
						new Color32(222,0,0,(byte)alpha),
						colorDead);
		}
		
		if (_switch1 == "Greenscreen")
		{
			return  new ColorSet(
						new Color32(0,57,181,(byte)alpha), 
						new Color32(64,223,255,(byte)alpha), 
						new Color32(206,32,32,(byte)alpha), 
						new Color32(255,231,17,(byte)alpha),
						new Color32(222,0,222,(byte)alpha),
						new Color32(222,0,0,(byte)alpha),
						colorDead);
		}
		
		if (_switch1 == "StarryEyes")
		{
			return  new ColorSet(
						new Color32(0,57,181,(byte)alpha), 
						new Color32(64,223,255,(byte)alpha), 
						new Color32(206,32,32,(byte)alpha), 
						new Color32(255,231,17,(byte)alpha),
						new Color32(222,0,222,(byte)alpha),
						new Color32(222,0,0,(byte)alpha),
						colorDead);
		}

		if (_switch1 == "ShibuyaNight")
		{
			return  new ColorSet(
						new Color32(255,155,20,(byte)alpha), 
						new Color32(255,24,255,(byte)alpha), 
						new Color32(0,219,0,(byte)alpha), 
						new Color32(0,34,255,(byte)alpha),
						new Color32(0,130,95,(byte)alpha),
						new Color32(230,153,0,(byte)alpha),
						colorDead);
		}
		
		if (_switch1 == "BokehGreen")
		{
			return  new ColorSet(
						new Color32(199,50,0,(byte)alpha), 
						new Color32(40,221,255,(byte)alpha), 
						new Color32(255,194,21,(byte)alpha), 
						new Color32(80,71,3,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "CloudRays")
		{
			return  new ColorSet(
						new Color32(0,23,202,(byte)alpha), 
						new Color32(15,207,255,(byte)alpha), 
						new Color32(57,200,0,(byte)alpha), 
						new Color32(255,226,19,(byte)alpha),
						new Color32(222,0,222,(byte)alpha),
						new Color32(222,0,0,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "StarryMountain")
		{
			return  new ColorSet(
						new Color32(177,61,185,(byte)alpha), 
						new Color32(255,195,21,(byte)alpha), 
						new Color32(56,188,36,(byte)alpha), 
						new Color32(0,194,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Rainfall")
		{
			return  new ColorSet(
						new Color32(218,0,128,(byte)alpha), 
						new Color32(255,153,0,(byte)alpha), 
						new Color32(173,230,0,(byte)alpha), 
						new Color32(0,153,204,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}						
		if (_switch1 == "Blossoms")
		{
			return  new ColorSet(
						new Color32(255,144,0,(byte)alpha), 
						new Color32(0,255,54,(byte)alpha), 
						new Color32(0,193,255,(byte)alpha), 
						new Color32(251,255,220,(byte)alpha),
						new Color32(255,170,19,(byte)alpha),
						new Color32(21,137,229,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Disco")
		{
			return  new ColorSet(
						new Color32(2,247,1,(byte)alpha), 
						new Color32(255,7,97,(byte)alpha), 
						new Color32(7,253,255,(byte)alpha), 
						new Color32(245,255,0,(byte)alpha),
						new Color32(0,158,255,(byte)alpha),
						new Color32(255,84,229,(byte)alpha),
						colorDead);
		}	
		if (_switch1 == "OuterSpace")
		{
			return  new ColorSet(
						new Color32(231,0,132,(byte)alpha), 
						new Color32(247,251,255,(byte)alpha), 
						new Color32(0,199,255,(byte)alpha), 
						new Color32(107,243,0,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}	
		if (_switch1 == "Sumo")
		{
			return  new ColorSet(
						new Color32(252,101,0,(byte)alpha), 
						new Color32(255,255,255,(byte)alpha), 
						new Color32(60,60,60,(byte)alpha), 
						new Color32(17,123,203,(byte)alpha),
						new Color32(255,170,19,(byte)alpha),
						new Color32(21,137,229,(byte)alpha),
						colorDead);
		}			
		// The (Color32) casts convert each 0 to 1 float channel of the test colors into a 0 to 255
		// byte.
		if (_switch1 == "Test")
		{
			return new ColorSet(
						(Color32) testColor1, 
						(Color32) testColor2, 
						(Color32) testColor3, 
						(Color32) testColor4,
						new Color32(222,0,222,(byte)alpha),
						new Color32(222,0,0,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Tancolor")
		{
			return new ColorSet(
						new Color32(216,30,37,(byte)alpha), 
						new Color32(204,205,154,(byte)alpha), 
						new Color32(37,129,136,(byte)alpha), 
						new Color32(31,43,74,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "1990")
		{
			return new ColorSet(
						new Color32(231,0,132,(byte)alpha), 
						new Color32(247,251,255,(byte)alpha), 
						new Color32(0,199,255,(byte)alpha), 
						new Color32(107,243,0,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Candy")
		{
			return new ColorSet(
						new Color32(251,255,224,(byte)alpha), 
						new Color32(0,118,255,(byte)alpha), 
						new Color32(253,255,0,(byte)alpha), 
						new Color32(255,0,111,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Lesscandy")
		{
			return new ColorSet(
						new Color32(218,0,128,(byte)alpha), 
						new Color32(255,153,0,(byte)alpha), 
						new Color32(173,230,0,(byte)alpha), 
						new Color32(0,153,204,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Mute")
		{
			return new ColorSet(
						new Color32(224,184,95,(byte)alpha), 
						new Color32(212,79,39,(byte)alpha), 
						new Color32(80,107,115,(byte)alpha), 
						new Color32(55,51,43,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,255,255,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Colorblind")
		{
			return new ColorSet(
						new Color32(0,115,191,(byte)alpha), 
						new Color32(181,79,0,(byte)alpha), 
						new Color32(242,230,64,(byte)alpha), 
						new Color32(115,204,242,(byte)alpha),
						new Color32(0,130,95,(byte)alpha),
						new Color32(230,153,0,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Ice")
		{
			return new ColorSet(
						new Color32(0,90,145,(byte)alpha), 
						new Color32(255,255,255,(byte)alpha), 
						new Color32(36,43,61,(byte)alpha), 
						new Color32(90,210,255,(byte)alpha),
						new Color32(172,186,223,(byte)alpha),
						new Color32(15,49,135,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Neon")
		{
			return new ColorSet(
						new Color32(2,247,1,(byte)alpha), 
						new Color32(7,253,255,(byte)alpha), 
						new Color32(255,7,97,(byte)alpha), 
						new Color32(245,255,0,(byte)alpha),
						new Color32(0,158,255,(byte)alpha),
						new Color32(255,84,229,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Italian")
		{
			return new ColorSet(
						new Color32(187,0,0,(byte)alpha), 
						new Color32(0,238,32,(byte)alpha), 
						new Color32(0,0,0,(byte)alpha), 
						new Color32(255,255,255,(byte)alpha),
						new Color32(255,170,19,(byte)alpha),
						new Color32(21,137,229,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Marmalade")
		{
			return new ColorSet(
						new Color32(255,144,0,(byte)alpha), 
						new Color32(0,255,54,(byte)alpha), 
						new Color32(0,193,255,(byte)alpha), 
						new Color32(251,255,220,(byte)alpha),
						new Color32(255,170,19,(byte)alpha),
						new Color32(21,137,229,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Spaceship")
		{
			return new ColorSet(
						new Color32(252,101,0,(byte)alpha), 
						new Color32(255,255,255,(byte)alpha), 
						new Color32(60,60,60,(byte)alpha), 
						new Color32(17,123,203,(byte)alpha),
						new Color32(255,170,19,(byte)alpha),
						new Color32(21,137,229,(byte)alpha),
						colorDead);
		}
		if (_switch1 == "Black")
		{
			return new ColorSet(
						new Color32(0,0,0,(byte)alpha), 
						new Color32(0,0,0,(byte)alpha), 
						new Color32(0,0,0,(byte)alpha), 
						new Color32(0,0,0,(byte)alpha),
						new Color32(0,0,0,(byte)alpha),
						new Color32(0,0,0,(byte)alpha),
						colorDead);
		}
		
		// Fallback for any unmatched name; this is the palette that "Default" and the first-run
		// path in Awake receive.
		return new ColorSet(
					new Color32(0,0,222,(byte)alpha), 
					new Color32(64,223,255,(byte)alpha), 
					new Color32(25,219,4,(byte)alpha), 
					new Color32(255,231,17,(byte)alpha),
					new Color32(222,0,222,(byte)alpha),
					new Color32(222,0,0,(byte)alpha),
					colorDead);
	}
	
	/// <summary>
	/// The name is stored under "ColorSetName" before the lookup, so even an unmatched name is
	/// recorded although its colors come from the fallback.
	/// </summary>
	public virtual void SetColorsByName(string s) {
		PlayerPrefs.SetString("ColorSetName",s);
		ColorSet cSet = GetColorsByName(s);
		SetColorsFromSet(cSet);
		return;
	}
	
}
