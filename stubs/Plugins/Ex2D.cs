// Stand-in for the ex2D plugin's sprite components: exSprite (colour, atlas and the atlas frame
// it shows) and exSpriteFont (text with top and bottom colours). Nothing is drawn.
using UnityEngine;

public class exAtlas : Object { }

public class exSprite : MonoBehaviour
{
	internal exAtlas spriteAtlas;
	internal int index;
	Color c = Color.white;
	public Color color { get { return c; } set { c = value; } }
	public exAtlas atlas { get { return spriteAtlas; } }

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		spriteAtlas = atlas;
		this.index = index;
	}
}

public class exSpriteFont : MonoBehaviour
{
	Color top = Color.white, bot = Color.white;
	public string text { get; set; }
	public Color topColor { get { return top; } set { top = value; } }
	public Color botColor { get { return bot; } set { bot = value; } }
}
