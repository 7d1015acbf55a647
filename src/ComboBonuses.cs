/*
 * Imports combo bonus entries keyed by Count. For a given combo count it returns that entry's
 * rate; for counts above the largest key it returns the largest entry's rate; otherwise it returns
 * 1.0. Initialize must run before GetBonusRate is called.
 */
using UnityEngine;


/*
 * コンボボーナスパラメータマスタクラス
 */
public class ComboBonuses : EL_XMLImportSingleton< ComboBonuses >
{
	/*------ 内部データ定義 ------*/
	[System.Serializable]
	public class ComboBonus : EL_IDMapValue< int >
	{
		public int      Count;
		public float    BonusRate;

		public int GetID()
		{
			return Count;
		}
	}

	/*------ メンバー定義 ------*/
	public ComboBonus[] List;

	/*------ 内部メンバー変数 ------*/
	private static EL_IDMap< int, ComboBonus > s_ComboBonuses = null;
	private static int s_MaxCount = 0;

	/*------ 参照メソッド ------*/
	// ボーナス倍率を参照する
	static public float GetBonusRate( int iCount )
	{
		// Example: entries 10→1.2 and 20→1.5 give 1.5 for 25, 1.2 for 10 and 1.0 for 15; values
		// are not interpolated.
		if ( s_MaxCount < iCount )
		{
			return s_ComboBonuses.Get( s_MaxCount ).BonusRate;
		}
		else if ( s_ComboBonuses.ContainsKey( iCount ) )
		{
			return s_ComboBonuses.Get( iCount ).BonusRate;
		}
		return 1.0f;
	}

	/*------ 内部メソッド ------*/

	//--- 継承メソッド ---

	// 初期化（継承先でオーバーライドして初期化処理を記述する）
	protected override void Initialize()
	{
		s_ComboBonuses = new EL_IDMap< int, ComboBonus >( List );

		// 最大コンボ数を記録しておく
		foreach ( int lKey in s_ComboBonuses.Keys )
		{
			s_MaxCount = Mathf.Max( lKey, s_MaxCount );
		}
	}
}
