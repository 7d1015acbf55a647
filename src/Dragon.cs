/*
 * Serializable per-dragon data, keyed by DragonID through GetID. It keeps one rank per CUSTOM item
 * and caches the stats for those ranks. SetupCustomRank gives every item the same base rank.
 * ReflectCustomValue then looks up each stat in DragonCustoms by that item's rank and this
 * DragonID, and the getters return the cached values. The stats stay at zero until
 * ReflectCustomValue runs, and it must run again after any rank changes.
 */
using UnityEngine;


/**
 * ドラゴンクラス
 * ドラゴン固有データ及びユーザー獲得データの保持クラス
 */
[System.Serializable]
public class Dragon : EL_IDMapValue< int >
{
	/*------ 列挙型定義 ------*/
	public enum CUSTOM
	{
		/// <summary>
		/// Each member's value is its index into m_CustomRanks.
		/// </summary>
		UPGRADE_COST,       // アップグレードコスト
		POWER,              // 攻撃力
		INTERVAL,           // 攻撃間隔
		RANGE,              // 攻撃距離
		COST,               // 使用コスト
		ANTICOST,           // 獲得コスト
		ATTACK_POINT,		// 最大攻撃可能地点
		SLOW_SECONDS,       // スロウ効果継続時間
		SLOW_RATE,          // スロウ効果割合
		ACID_SECONDS,       // 溶解毒継続時間
		ACID_PAR_SECONDS,   // 溶解毒間隔時間
		ACID_POWER,         // 溶解毒毎時ダメージ量
		SPECIALIZED_RATE,   // 特殊効果割合
		/// <summary>
		/// Sets the length of m_CustomRanks, so new items must be added before it.
		/// </summary>
		COUNT,				// ドラゴンカスタム項目数
	}

	public enum ELEMENT
	{
		/// <summary>
		/// Numbering starts at 1, so a zero-initialized Element matches no named member.
		/// </summary>
		FIRE	= 1,
		ICE,
		ACID,
	}
	
	/*------ メンバ定義 ------*/
	public int DragonID;
	public Dragon.ELEMENT Element;

	/*------ メンバ変数 ------*/
	// 攻撃ビヘイビアの種類ID
	private int	m_AttackID;
	
		// ドラゴンのカスタム設定
	private int			m_CurrentCustomRank;		// 現在の基本カスタムランク
	private float		m_CustomPower;				// 攻撃力
	private float		m_CustomInterval;			// 攻撃間隔
	private float		m_CustomRange;				// 攻撃距離
	private float		m_CustomCost;				// 使用コスト
	private float		m_CustomAntiCost;			// 獲得コスト
	private float		m_CustomAttackPoint;		// 最大射程地点
	private float		m_SlowSeconds;              // スロウ効果継続時間
	private float		m_SlowRate;					// スロウ効果割合
	private float		m_AcidSeconds;				// 溶解毒継続時間
	private float		m_AcidParSeconds;			// 溶解毒間隔時間
	private float		m_AcidPower;				// 溶解毒毎時ダメージ量
	private float		m_SpecializedRate;          // 特殊効果割合
	/// <summary>
	/// Indexed by CUSTOM.
	/// </summary>
	private int[]		m_CustomRanks;				// それぞれのカスタムのランク

	/*------ コンストラクタ ------*/
	public Dragon()
	{
		// Builds the rank array at rank 1, so the rank accessors never see null; the stats stay
		// zero until ReflectCustomValue is called.
		SetupCustomRank( 1 );
	}

	/*------ 参照メソッド ------*/
	// 識別IDを参照
	public int GetID()
	{
		return DragonID;
	}

	// 現在の基本カスタムランクを参照する
	public int GetCurrentCustomRank()
	{
		return m_CurrentCustomRank;
	}

	// 各値を参照する
	public float GetAttackPower()
	{
		return m_CustomPower;
	}

	public float GetAttackInterval()
	{
		return m_CustomInterval;
	}

	public float GetAttackRange()
	{
		return m_CustomRange;
	}

	public float GetAttackCost()
	{
		return m_CustomCost;
	}

	public float GetAttackAntiCost()
	{
		return m_CustomAntiCost;
	}

	public float GetAttackPoint()
	{
		return m_CustomAttackPoint;
	}

	public float GetSlowSeconds()
	{
		// Scaled by the specialized rate. Example: 2 s with rate 1.5 gives 3 s. The slow rate and
		// the acid interval are returned unscaled.
		return m_SlowSeconds * GetSpecializedRate();
	}

	public float GetSlowRate()
	{
		return m_SlowRate;
	}

	public float GetAcidSeconds()
	{
		return m_AcidSeconds * GetSpecializedRate();
	}

	public float GetAcidParSeconds()
	{
		return m_AcidParSeconds;
	}

	public float GetAcidPower()
	{
		return m_AcidPower *GetSpecializedRate();
	}

	public float GetSpecializedRate()
	{
		return m_SpecializedRate;
	}

	/*------ 参照メソッド ------*/
	// 現在のカスタムランクを設定する
	void SetCustomRank ( CUSTOM iCustom, int iRank )
	{
		 // Changes only the stored rank; the cached stat keeps its old value until
		 // ReflectCustomValue runs.
		 m_CustomRanks[ ( int )iCustom ] = iRank;
	}
	
	// 対象のカスタムランクを参照する
	int GetCustomRank ( CUSTOM iCustom )
	{
		return m_CustomRanks[ ( int )iCustom ];
	}

	// カスタムランクの情報を初期化する
	public void SetupCustomRank ( int iRank )
	{
		// 現在の基本ランク
		m_CurrentCustomRank = iRank;

		// 各ランクの配列
		m_CustomRanks = new int[ ( int )CUSTOM.COUNT ];
		
		// 初期状態は獲得済みの中で一番高いIDで統一する
		SetCustomRank( CUSTOM.POWER        , m_CurrentCustomRank );
		// A new array is built on each call, so any per-item rank set earlier is replaced by the
		// base rank.
		SetCustomRank( CUSTOM.INTERVAL     , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.RANGE        , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.COST         , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.ANTICOST     , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.ATTACK_POINT , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.SLOW_SECONDS , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.SLOW_RATE    , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.ACID_SECONDS , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.ACID_PAR_SECONDS, m_CurrentCustomRank );
		SetCustomRank( CUSTOM.ACID_POWER   , m_CurrentCustomRank );
		SetCustomRank( CUSTOM.SPECIALIZED_RATE, m_CurrentCustomRank );
	}

	// カスタムランクを参照して、値を反映させる
	public void ReflectCustomValue ()
	{
		// Each stat uses its own item's rank. Example: a POWER rank of 3 reads
		// GetCustom(3).GetCustomRate(DragonID).Power. While every rank is equal, all values come
		// from one rank entry.
		m_CustomPower        = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.POWER        ) ).GetCustomRate( DragonID ).Power;
		m_CustomInterval     = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.INTERVAL     ) ).GetCustomRate( DragonID ).Interval;
		m_CustomRange        = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.RANGE        ) ).GetCustomRate( DragonID ).Range;
		m_CustomCost         = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.COST         ) ).GetCustomRate( DragonID ).Cost;
		m_CustomAntiCost     = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.ANTICOST     ) ).GetCustomRate( DragonID ).AntiCost;
		m_CustomAttackPoint  = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.ATTACK_POINT ) ).GetCustomRate( DragonID ).AttackPoint;
		m_SlowSeconds		 = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.SLOW_SECONDS ) ).GetCustomRate( DragonID ).SlowSeconds;
		m_SlowRate			 = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.SLOW_RATE    ) ).GetCustomRate( DragonID ).SlowRate;
		m_AcidSeconds		 = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.ACID_SECONDS ) ).GetCustomRate( DragonID ).AcidSeconds;
		m_AcidParSeconds	 = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.ACID_PAR_SECONDS ) ).GetCustomRate( DragonID ).AcidParSeconds;
		m_AcidPower			 = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.ACID_POWER   ) ).GetCustomRate( DragonID ).AcidPower;
		m_SpecializedRate    = DragonCustoms.GetCustom( GetCustomRank( CUSTOM.SPECIALIZED_RATE ) ).GetCustomRate( DragonID ).SpecializedRate;

	}
}
