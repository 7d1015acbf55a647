/*
 * Writes the string to the first active SpriteText on this object or below it.
 */
using UnityEngine;

/// <summary>
/// 文字列表示（自身または子のSpriteTextに表示する）
/// </summary>
public class UI_String : MonoBehaviour
{
	public void SetString( string iString )
	{
		GetComponentInChildren<SpriteText>().Text = iString;
	}
}
