/*
 * Loads the imported tower rank rows and serves them by rank ID. Initialize builds the map from
 * List, so GetCustom can only be used after it has run, and IDs that are not in the map return
 * null.
 */
using UnityEngine;

public class TowerCustoms : EL_XMLImportSingleton<TowerCustoms>
{
    // 一覧
    #region
    // 一覧リスト
    public TowerCustom[] List;
    #endregion
    
    // カスタムステータス情報
    #region
    // タワーカスタムステータス
    private static TowerCustom[] s_Customs = null;
    #endregion

    // カスタマイズID用
    #region
    // カスタマイズIDMAP(カスタムのもの)
    private static EL_IDMap<int, TowerCustom> s_CustomMap;
    #endregion

    // 一覧
    #region
    // IDを指定してカスタムデータを返す
    public static TowerCustom GetCustom( int iRankID )
    {
        // すでにIDが登録されている場合
        if( s_CustomMap.ContainsKey( iRankID ) )
        {
            // IDMapから指定したIDのカスタムランク情報を返す
            return s_CustomMap.Get( iRankID );
        }
        
        // ないときは何も返さない
        return null;
    }
    #endregion

    // 初期化
    #region
    // 初期化
    protected override void Initialize()
    {
        // ステータス情報の初期化
        s_Customs = List;

        // 配列カスタマイズステータス情報、ID基点の辞書配列登録
        s_CustomMap = new EL_IDMap<int, TowerCustom>( s_Customs, 0 );
    }
    #endregion
}
