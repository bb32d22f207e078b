// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture, UISlider, UIAtlas, UIFont):
// there is no renderer here, so a widget is its size, sprite name or text, and enabled state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
}
