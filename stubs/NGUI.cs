// Stand-in for the NGUI widget library: only the widgets and members that the scripts use. They draw
// nothing; the start prints what they hold.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlicedSprite : UIWidget
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIImageButton : MonoBehaviour
{
	public UIWidget target;
}
