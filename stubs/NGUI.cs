// Stand-in for the NGUI interface kit: its widgets hold what they would draw, and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color (1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
	public string spriteName = "";
}
