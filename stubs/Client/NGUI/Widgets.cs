// Stand-in for NGUI's widgets: UIWidget (alpha, depth) and the three the scene shows, UILabel
// (text), UISprite (fillAmount; hidden with enabled) and UITexture (mainTexture).
// Nothing is drawn; the host reads the values.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha { get; set; } = 1f;

	public int depth { get; set; }
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	public float fillAmount { get; set; } = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
