/*
 * Keeps an item's local position within its list and puts the item back there, with rotation
 * reset, whenever Setup runs.
 */
using UnityEngine;

/// <summary>
/// スクロールリストの項目：リスト内の配置位置を持つ
/// </summary>
public class UI_ScrollListItem : MonoBehaviour
{
	// リスト内の配置位置
	private Vector3 mPosition;

	public void SetPosition( Vector3 iPosition )
	{
		mPosition = iPosition;
		Setup();
	}

	// リスト内の配置位置に置き直す
	public void Setup()
	{
		transform.localPosition = mPosition;
		transform.localRotation = Quaternion.identity;
	}
}
