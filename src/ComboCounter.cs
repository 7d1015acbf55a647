/*
 * Tracks a static combo chain and a fever gauge. AddCount extends the chain timer to
 * AvailableSeconds and returns the combo bonus rate. Update counts down the timers, resets the
 * chain when its time runs out, and starts a 40-second fever once the gauge is full. Hits add to
 * the gauge only while no fever is active, and starting a fever empties the gauge.
 */
using UnityEngine;

/**
 * コンボクラス
 */
public class ComboCounter : EL_Singleton< ComboCounter >
{
	/*------ メンバー定義 ------*/
	public float AvailableSeconds;

	/*------ 内部メンバー変数 ------*/
	private static int   sComboCount;
	private static int   sMaxComboCount;
	private static float sRemainingSeconds;
	private static float sAvailableSeconds;
	private static float sFeverSeconds;
	private static int   sFeverCount;
	private static int   sMaxAppearanceCount;
	private static bool  sIsStayFeverSeconds;

	/*------ 参照メソッド ------*/
	public static int GetCount()
	{
		return sComboCount;
	}

	public static int GetMaxComboCount()
	{
		return sMaxComboCount;
	}

	public static float GetRemainingSeconds()
	{
		return sRemainingSeconds;
	}

	public static float GetFeverSeconds()
	{
		return sFeverSeconds;
	}

	public static bool IsFever()
	{
		return ( sFeverSeconds > 0.0f );
	}

	public static void SetMaxAppearanceCount( int iCount )
	{
		sMaxAppearanceCount = iCount;
	}

	public static void SetFeverSeconds( float iSeconds )
	{
		sFeverSeconds = iSeconds;
	}

	public static void SetStayFeverSeconds( bool iIsStay )
	{
		sIsStayFeverSeconds = iIsStay;
	}

	public static float AddCount( int iCount )
	{
		// Repeats Update's expiry reset, so a hit that comes after the timer runs out but before
		// the next Update starts a new chain.
		if ( sRemainingSeconds <= 0.0f )
		{
			sComboCount = 0;
			sFeverCount = 0;
		}
		sComboCount += iCount;
		sMaxComboCount = Mathf.Max( sComboCount, sMaxComboCount );

		if ( !IsFever() )
		{
			sFeverCount += iCount;
		}

		sRemainingSeconds = sAvailableSeconds;

		return ComboBonuses.GetBonusRate( sComboCount );
	}

	public static void AddFeverCount( int iCount )
	{
		sFeverCount += iCount;
	}

	// フィーバー割合を計算する
	public static float CalcFeverRate()
	{
		// The gauge fills at 40% of the maximum appearance count. Example: 50 appearances means 20
		// hits fill it, and 10 hits give 0.5. The divisor is a float, so a zero count does not
		// throw.
		return Mathf.Clamp01( sFeverCount / ( sMaxAppearanceCount * 0.4f ) );
	}

	/*------ コンポーネントメソッド ------*/
	void Update()
	{
		// シーン遷移中はポーズする
		if ( SceneManager.IsChangeScene() )
		{
			// Both pause checks come before the timer updates, so no combo or fever time passes
			// while paused.
			return;
		}

		// グループプロセスの実行ポーズ中は操作対象外
		if ( BattleManager.IsPause() )
		{
			return;
		}

		// 継続時間がなくなっている場合は、コンボカウントをリセットしておく
		if ( sRemainingSeconds <= 0.0f )
		{
			if ( sComboCount != 0 )
			{
				sMaxComboCount = Mathf.Max( sComboCount, sMaxComboCount );
				sComboCount    = 0;
				sFeverCount    = 0;
			}
		}
		else
		{
			// 継続時間がある場合、フィーバー割合が1.0以上ならフィーバー状態へ移行する
			if ( ( sFeverSeconds <= 0.0f ) && ( CalcFeverRate() >= 1.0f ) )
			{
				// Emptying the gauge at the start of a fever makes the next fever need a full
				// refill.
				sFeverSeconds = 40.0f;
				sFeverCount   = 0;
			}
		}

		// 継続時間の更新
		if ( sRemainingSeconds > 0 )
		{
			// The timer can go below zero; every test treats a value of 0 or less as expired.
			sRemainingSeconds -= Time.deltaTime;
		}

		// フィーバー継続時間の更新
		if ( IsFever() && !sIsStayFeverSeconds )
		{
			// SetStayFeverSeconds(true) freezes the fever timer without ending the fever.
			sFeverSeconds -= Time.deltaTime;
		}
	}

	/*------ 内部メソッド ------*/

	//--- 継承メソッド ---

	// 初期化（継承先でオーバーライドして初期化処理を記述する）
	protected override void Initialize()
	{
		sComboCount         = 0;
		sMaxComboCount      = 0;
		// The inspector value is copied into the static field that AddCount uses.
		sAvailableSeconds   = AvailableSeconds;
		sRemainingSeconds   = 0;
		sFeverSeconds       = 0;
		sMaxAppearanceCount = 0;
		sFeverCount         = 0;
		sIsStayFeverSeconds = false;
	}
}
