/*
 * Holds a static coin count clamped to 0..MAX and a separate float pool clamped the same way. Add
 * and Pool both return the change that was actually applied, which can be smaller than the
 * request. Initialize resets only the count; InitPoolCount resets the pool.
 */
using UnityEngine;


/*
 * コインデータ管理クラス
 */
public class Coin : EL_Singleton< Coin >
{
	/*------ メンバー定義 ------*/
	// 最大保持数
	public const int MAX = 999999999;

	/*------ 内部メンバー変数 ------*/
	private static int  sCount     = 0;       // アイテムの数
	private static float sPoolCount = 0.0f;

	/*------ 参照メソッド ------*/
	// アイテム数を設定する
	static public void Set( int iCount )
	{
		sCount = Mathf.Clamp( iCount, 0, MAX );
	}

	// アイテム数を参照する
	static public int Get()
	{
		return sCount;
	}

	// 指定の数だけ加/減算する
	static public int Add( int iCount )
	{
		// 加／減算の方向を保存しておく
		bool lIsPlus = ( iCount >= 0 );

		// 変更前のアイテム数を保存しておく
		int lBeforeCount = Coin.Get();

		// 再設定
		Coin.Set( lBeforeCount + iCount );

		// オーバーフロー検知
		int lDiffCount = Coin.Get() - lBeforeCount;
		// int addition wraps on overflow. Example: count 999999999 plus int.MaxValue wraps to a
		// negative sum, Set clamps it to 0, and the negative difference for a positive request
		// sets MAX instead; the return is then 0.
		if ( lIsPlus && ( lDiffCount < 0 ) )
		{
			Coin.Set( Coin.MAX );
		}
		else if ( !lIsPlus && ( lDiffCount > 0 ) )
		{
			Coin.Set( 0 );
		}

		// Example: count 5 with Add(-10) clamps to 0 and returns -5.
		return ( Coin.Get() - lBeforeCount );
	}

	// アイテムプール数を設定する
	static public void SetPoolCount( float iCount )
	{
		sPoolCount = Mathf.Clamp( iCount, 0, Coin.MAX );
	}

	// アイテムプール数を参照する
	static public float GetPoolCount()
	{
		return sPoolCount;
	}

	// 指定の数だけ加/減算する
	static public float Pool( float iCount, float iBonusRate )
	{
		// The bonus rate scales the request before the same clamp-and-check sequence that Add
		// uses.
		float lPoolCount = iCount * iBonusRate;

		// 加／減算の方向を保存しておく
		bool lIsPlus = ( lPoolCount >= 0 );

		// 変更前のアイテム数を保存しておく
		float lBeforeCount = Coin.GetPoolCount();

		// 再設定
		Coin.SetPoolCount( lBeforeCount + lPoolCount );

		// オーバーフロー検知
		float lDiffCount = Coin.GetPoolCount() - lBeforeCount;
		if ( lIsPlus && ( lDiffCount < 0 ) )
		{
			Coin.SetPoolCount( Coin.MAX );
		}
		else if ( !lIsPlus && ( lDiffCount > 0 ) )
		{
			Coin.SetPoolCount( 0 );
		}

		return ( Coin.GetPoolCount() - lBeforeCount );
	}

	static public void InitPoolCount()
	{
		Coin.SetPoolCount( 0 );
	}

	/*------ 内部メソッド ------*/

	//--- 継承メソッド ---

	// 初期化（継承先でオーバーライドして初期化処理を記述する）
	protected override void Initialize()
	{
		sCount = 0;
	}

}
