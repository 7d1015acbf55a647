// Stand-in for EZ GUI: SpriteText, a text label (its text, colour and visibility; nothing is drawn).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;

	bool mHidden;

	public void Hide( bool tf ) { mHidden = tf; }

	public bool IsHidden() { return mHidden; }

	public void SetColor( Color c ) { color = c; }
}
