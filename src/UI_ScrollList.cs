/*
 * Lays the items out in a row, item i at ItemSpacing × i inside the list, and shifts the list back
 * from its starting position by ItemSpacing × selection, so the selected item always lands where
 * the list began and is the only active one. Awake must run before AddItem, because it creates the
 * item list and records that starting position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スクロールリスト：項目を順に並べ、選択中の項目を元の位置に表示する（他の項目は非表示）
/// </summary>
public class UI_ScrollList : MonoBehaviour
{
	// 項目の間隔
	public Vector3 ItemSpacing = new Vector3( 400.0f, 0.0f, 0.0f );

	private List<UI_ScrollListItem> mItems;
	private int mScrollIndex;
	private bool mIsEnabled;
	private Vector3 mBasePosition;

	public void AddItem( UI_ScrollListItem iItem )
	{
		iItem.transform.parent = transform;
		iItem.SetPosition( ItemSpacing * mItems.Count );
		mItems.Add( iItem );
		UpdateView();
	}

	public int GetItemCount()
	{
		return mItems.Count;
	}

	public int GetScrollIndex()
	{
		return mScrollIndex;
	}

	/// <summary>
	/// Moves the selection, kept within the items; ignored while disabled (SetEnabled or enabled).
	/// </summary>
	public void AddScrollIndex( int iAdd )
	{
		if( !mIsEnabled || !enabled ) return;
		// The upper bound falls to 0 when the list is empty, so the index stays 0; with three
		// items, 2 + 5 clamps to 2.
		mScrollIndex = Mathf.Clamp( mScrollIndex + iAdd, 0, Mathf.Max( mItems.Count - 1, 0 ) );
		UpdateView();
	}

	public void SetEnabled( bool iIsEnabled )
	{
		mIsEnabled = iIsEnabled;
	}

	void UpdateView()
	{
		transform.localPosition = mBasePosition - ItemSpacing * mScrollIndex;
		for( int i = 0; i < mItems.Count; i++ )
		{
			mItems[ i ].gameObject.SetActive( i == mScrollIndex );
		}
	}

	void Awake()
	{
		mItems = new List<UI_ScrollListItem>();
		mScrollIndex = 0;
		mIsEnabled = true;
		mBasePosition = transform.localPosition;
	}
}
