// Stand-in for the UI widget package the game draws its screens with: the widgets hold the
// values the game gives them; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	public Color color = Color.white;
	public AspectRatioSource keepAspectRatio;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UITexture : UIWidget { }

public class UIProgressBar : MonoBehaviour
{
	public float value;
	public float alpha = 1;
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
