using UnityEngine;


//=============================================================================
/**
* @file  Achievement.cs
* @date  30 May. 2013
*/
//=============================================================================
/// <summary>
/// 実績
/// </summary>
public class Achievement : EL_Singleton<Achievement>
{
	/// <summary>
	/// Upper bound for the obliterate count; every set clamps into 0..MAX, so the stored value
	/// never goes negative or past this.
	/// </summary>
	public const int MAX = 999999999;
	public static int sObliterateBitsCount;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Achievement()
	{
	}

	public static void SetObliterateBitsCount( int iCount )
	{
		sObliterateBitsCount = Mathf.Clamp( iCount, 0, MAX );
	}

	public static int GetObliterateBitsCount()
	{
		return sObliterateBitsCount;
	}

	/// <summary>
	/// Adds iCount and returns the change actually applied, which is smaller than iCount when the
	/// result hits 0 or MAX.
	/// </summary>
	public static int AddObliterateBitsCount( int iCount )
	{
		bool isPlus = 0 <= iCount;

		int OldCount = GetObliterateBitsCount();
		SetObliterateBitsCount( OldCount + iCount );

		// If OldCount + iCount overflowed int, the clamp lands on the wrong end; a negative delta
		// after adding a positive count means overflow, so pin to MAX (and to 0 for the reverse).
		float AdjustmentValue = GetObliterateBitsCount() - OldCount;
		if( isPlus && AdjustmentValue < 0 ) {
			SetObliterateBitsCount( MAX );
		} else if( !isPlus && 0 < AdjustmentValue ) {
			SetObliterateBitsCount( 0 );
		}

		return GetObliterateBitsCount() - OldCount;
	}

	// 初期化
	protected override void Initialize()
	{

	}
}
