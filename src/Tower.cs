/*
 * Tracks the tower's customization rank per item and the hit points derived from it.
 * SetupCustomRank replaces the rank array and sets every item, which is only HIT_POINT, to one
 * rank; ReflectCustomValue then reads that rank's TowerCustoms entry into s_HitPoint. Initialize
 * applies rank 1 but does not reflect it, so GetHitPoint returns 0 until ReflectCustomValue runs.
 */
using UnityEngine;

public class Tower : EL_Singleton<Tower>
{
   public enum CUSTOM
    {
        HIT_POINT,

        /// <summary>
        /// COUNT sizes the rank array, so new items go before it.
        /// </summary>
        COUNT
    }

    // ランク 
    #region
    // カスタマイズIDデータランク取得用
    private static int s_CurrentCustomRank;
    #endregion

    // 配列
    #region
    // 配列(カスタマイズ数が入っていて参照したい)
    private static int[] s_CustomRanks;
    #endregion

    // ステータス 
    #region
    // ステータス
    private static float s_HitPoint;
    #endregion
    
    // カスタマイズランク番号取得
    #region    
    // カスタマイズランク番号を取得
    public static int GetCurrentCustomRank() { return s_CurrentCustomRank; }
    #endregion

    // ステータス
    #region
    // 耐久力取得
    public static float GetHitPoint() { return s_HitPoint; }
    #endregion

    // カスタマイズランク
    #region
    // カスタマイズランク設定
    private static void SetCustomRank( CUSTOM iCustom, int iRank )
    {
        // カスタムランクに指定したランクを設定
        s_CustomRanks[ ( int )iCustom ] = iRank;
    }

    // カスタマイズランク取得
    private static int GetCustomRank( CUSTOM iCustom )
    {
        // 指定した項目のカスタムランクを返す
        return s_CustomRanks[ ( int )iCustom ];
    }

    // カスタマイズランク設定
    public static void SetupCustomRank( int iRank )
    {
        // 受け取ったランクを現在のカスタマイズランクに設定する
        s_CurrentCustomRank = iRank;

        // カスタマイズ項目数分の配列を新しく生成する
        s_CustomRanks = new int[ ( int )CUSTOM.COUNT ];

        // 各項目に現在のカスタマイズランクを設定する
        SetCustomRank( CUSTOM.HIT_POINT, s_CurrentCustomRank );
    }
    #endregion

    // カスタムの値を反映
    #region
    // カスタムの値を反映させる
    public static void ReflectCustomValue()
    {
        // The rank must have a TowerCustoms entry, because GetCustom returns null for unknown IDs,
        // and TowerCustoms must already be initialised.
        s_HitPoint = TowerCustoms.GetCustom( 
            GetCustomRank( CUSTOM.HIT_POINT ) ).HitPoint;
    }
    #endregion

    // 初期化
    #region
    // 初期化
    protected override void Initialize()
    {
        // 初期ランクでカスタマイズした状態にしておく
        SetupCustomRank( 1 );
    }
    #endregion
}
