/*
 * Keeps the authored wave table in List. When the singleton initializes, it builds a static map
 * from that table, keyed by each wave's GetID. GetWave reads the map, so it cannot be used before
 * Initialize has run.
 */
using UnityEngine;

/// <summary>
/// ウェーブ一覧：XMLから読み込みIDで引く
/// </summary>
public class Waves : EL_XMLImportSingleton<Waves>
{
    // ウェーブ一覧リスト
    public Wave[] List;

    // ウェーブ一覧IDMap
    private static EL_IDMap<int, Wave> sWaveMap;

    /***********************************************************************/
    /// <summary> ウェーブデータを番号を指定して取得（無ければnull） </summary>
    /***********************************************************************/
    public static Wave GetWave( int iID )
    {
        return sWaveMap.Get( iID );
    }

    /***********************************************************************/
    /// <summary> 初期化処理 </summary>
    /***********************************************************************/
    protected override void Initialize()
    {
        // The map is static, so every caller shares it, and the instance initialized last decides
        // which table is read.
        sWaveMap = new EL_IDMap<int, Wave>( List );
    }
}
