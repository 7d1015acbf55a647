/*
 * DailyBonus records list their rewards. DailyBonuses imports the list and tracks the last day
 * seen, a pending bonus count from 0 to 999, and the next index into the list. Each frame Update
 * compares today's date with the stored day. On the next calendar day it adds one pending bonus;
 * after a longer gap it restarts at the first entry with one pending. Both cases save game data.
 * PayDailyBonus grants the current entry, uses up one pending bonus and moves the index forward,
 * wrapping around the list.
 */
using UnityEngine;

/*
 * デイリーボーナスパラメータクラス
 */
[System.Serializable]
public class DailyBonus
{
	/*------ 内部データ定義 ------*/
	[System.Serializable]
	public class Bonus
	{
		public BonusType BonusType;
		public int BonusID;
		public int BonusCount;
	}

	/*------ メンバー定義 ------*/
	public int				ID;
	public Localize.String	Name;
	public Localize.String	Description;
	public Bonus[]			Bonuses;
}

/*
 * デイリーボーナスパラメータマスタクラス
 */
public class DailyBonuses : EL_XMLImportSingleton< DailyBonuses >
{
	/*------ 定数定義 ------*/
	private const int BONUS_COUNT_MAX = 999;
	private const string BONUS_MENU_NAME = "Menu_DailyBonus";

	/*------ メンバー定義 ------*/
	public DailyBonus[] List;

	/*------ 内部メンバー変数 ------*/
	private static DailyBonus[]	sDailyBonuses = null;		// デイリーボーナス
	private static System.DateTime sLastBonusDate = System.DateTime.Now;	// デイリーボーナス受け取り日
	private static int sPayableBonusCount = 0;			// デイリーボーナス回数
	private static int sPayableBonusIndex = 0;			// デイリーボーナス番号

	/*------ 参照メソッド ------*/
	// デイリーボーナス一覧を参照する
	static public DailyBonus[] GetDailyBonuses()
	{
		return sDailyBonuses;
	}

	// デイリーボーナスを参照する
	static public DailyBonus GetDailyBonus( int iIndex )
	{
		// An out-of-range index returns null; PayDailyBonus then grants nothing but still updates
		// the counters.
		return ( ( 0 <= iIndex ) && ( iIndex < sDailyBonuses.Length ) ) ? sDailyBonuses[ iIndex ] : null;
	}

	// デイリーボーナスを受け取った日を設定する
	static public void SetLastBonusDate( System.DateTime iDate )
	{
		sLastBonusDate = iDate;
	}
	static public System.DateTime GetLastBonusDate()
	{
		return sLastBonusDate;
	}

	// デイリーボーナス回数を設定する
	static public void SetPayableBonusCount( int iCount )
	{
		sPayableBonusCount = Mathf.Clamp( iCount, 0, BONUS_COUNT_MAX );
	}
	static public int GetPayableBonusCount()
	{
		return sPayableBonusCount;
	}

	// デイリーボーナス番号を設定する
	static public void SetPayableBonusIndex( int iIndex )
	{
		// Clamps to the current list length, so Initialize must already have loaded the list.
		sPayableBonusIndex = Mathf.Clamp( iIndex, 0, sDailyBonuses.Length - 1 );
	}
	static public int GetPayableBonusIndex()
	{
		return sPayableBonusIndex;
	}

	// デイリーボーナスメニューを開く
	static public bool BootDailyBonusMenu( GameObject iCaller )
	{
		// デイリーボーナスがない場合は開かない
		if ( GetPayableBonusCount() <= 0 )
		{
			// With no pending bonus, the menu is not opened and the method returns false.
			return false;
		}

		return UI_Manager.BootMenu( iCaller, BONUS_MENU_NAME );
	}

	// デイリーボーナスをもらう
	static public DailyBonus PayDailyBonus()
	{
		// デイリーボーナスが取得できない場合は何もしない
		DailyBonus lDailyBonus = DailyBonuses.GetDailyBonus( DailyBonuses.GetPayableBonusIndex() );
		if ( lDailyBonus != null )
		{
			// ボーナスの提供
			foreach ( DailyBonus.Bonus lBonus in lDailyBonus.Bonuses )
			{
				switch ( lBonus.BonusType )
				{
					// This switch applies only COIN bonuses; entries of any other type grant
					// nothing here.
					case BonusType.COIN:
						Coin.Add( lBonus.BonusCount );
						break;

				}
			}
		}

		// 情報の更新
		sPayableBonusCount = Mathf.Max( sPayableBonusCount -= 1, 0 );
		// Example: with 7 entries, index 6 wraps to 0.
		sPayableBonusIndex = ( sPayableBonusIndex += 1 ) % sDailyBonuses.Length;
		return lDailyBonus;
	}

	/*------ 内部メソッド ------*/

	//--- 継承メソッド ---

	// 初期化（継承先でオーバーライドして初期化処理を記述する）
	protected override void Initialize()
	{
		sDailyBonuses = List;

		// Starts from today with one bonus pending at the first entry.
		sLastBonusDate = GetNowDate();
		sPayableBonusCount = 1;
		sPayableBonusIndex = 0;
	}

	/*------ コンポーネントメソッド ------*/
	void Update()
	{
		System.DateTime lNow = GetNowDate();
		// Both values are midnight dates, so TotalDays is a whole number. Example: last day the
		// 10th and now the 11th gives 1; the 13th gives 2 and resets the streak. A clock set
		// backwards gives a negative span, which changes nothing.
		int lDaySpan = ( int )( lNow - sLastBonusDate ).TotalDays;
		if ( lDaySpan > 0 )
		{
			if ( lDaySpan == 1 )
			{
				sPayableBonusCount = Mathf.Min( sPayableBonusCount += 1, BONUS_COUNT_MAX );
			}
			else
			{
				sPayableBonusCount = 1;
				sPayableBonusIndex = 0;
			}
			sLastBonusDate = lNow;

			GameData.Save( false );
		}
	}

	private static System.DateTime GetNowDate()
	{
		return System.DateTime.Now.Date;
	}
}
