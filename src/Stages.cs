/*
 * Keeps the imported stage list and the player's progress as static state. Initialize publishes
 * List as the lookup map, sets the current and latest stage to 1 and finds the highest stage ID
 * other than the tutorial. GetStage serves defined stages directly and, above that highest ID, a
 * copy of the last stage with slightly stronger enemies; unlock checks and score ranks are
 * computed from the same data.
 */
using UnityEngine;

public class Stages : EL_XMLImportSingleton<Stages>
{
    // チュートリアル内部用ステージ番号
    public const int TUTORIAL_ID    = 999;
    
    // ステージ一覧リスト
    public Stage[] List;

    // 現在プレイしているステージ
    private static int            sCurrentStageID = 0;
    // 進行している最新ステージ
    private static int            sLatestStageID;
    // データ化したステージ一覧最大値
    private static int            sMaxID;

    // ステージ一覧
    private static Stage[]        sStages;
    // ステージ一覧IDMap
    private static EL_IDMap<int, Stage> sStageMap;

 
    /***********************************************************************/
    /// <summary> 現在プレイしているステージ番号を取得 </summary>
    /***********************************************************************/
    public static int GetCurrentStageID()
    {
        return sCurrentStageID;
    }

    /***********************************************************************/
    /// <summary> 現在プレイしているステージ番号を設定 </summary>
    /***********************************************************************/
    public static void SetCurrentStageID( int iID )
    {
        // Requests past the last defined stage are pulled back to it: with sMaxID 30, asking for
        // 35 stores 30. SetTutorialID sets the tutorial ID directly and skips this clamp.
        sCurrentStageID = Mathf.Min( iID, sMaxID );
    }

    /***********************************************************************/
    /// <summary> 進行している最新ステージ番号を取得 </summary>
    /***********************************************************************/
    public static int GetLatestStageID()
    {
        return sLatestStageID;
    }

    /***********************************************************************/
    /// <summary> 進行している最新ステージ番号を設定 </summary>
    /***********************************************************************/
    public static void SetLatestStageID( int iID )
    {
        sLatestStageID = iID;
    }

    /***********************************************************************/
    /// <summary> ステージ一覧を返す </summary>
    /***********************************************************************/
    public static Stage[] GetStages()
    {
        return sStages;
    }

    /***********************************************************************/
    /// <summary> ステージデータを番号を指定して取得 </summary>
    /***********************************************************************/
    public static Stage GetStage( int iID )
    {
        if( sStageMap.ContainsKey( iID ) )
        {
            // This returns the shared instance from the map, so changes to it persist for later
            // lookups.
            return sStageMap.Get( iID );
        }

        if( iID > sMaxID )
        {
            // A copy is raised, so repeated calls do not compound and the last stage keeps its data.
            Stage aStage = sStageMap.Get( sMaxID ).Clone();
            // Ability grows by 0.01% per stage past the last one: with sMaxID 30, stage 40 gets a
            // factor of 1 + 0.0001 × 10 = 1.001.
            aStage.EnemyAbilityRate *= 1.0f + ( 0.0001f * ( iID - sMaxID ) );
            return aStage;
        }

        // IDs at or below sMaxID that are missing from the map, such as gaps or negatives, give
        // null.
        return null;
    }
    
    /***********************************************************************/
    /// <summary> チュートリアル用のステージ番号を設定します </summary>
    /***********************************************************************/
    public static void SetTutorialID()
    {
        sCurrentStageID = TUTORIAL_ID;
    }

    /***********************************************************************/
    /// <summary> データ化したステージ一覧最大値を返す </summary>
    /***********************************************************************/
    public static int GetMaxID()
    {
        return sMaxID;
    }

    /***********************************************************************/
    /// <summary> ステージがアンロック済みかどうか </summary>
    /***********************************************************************/
    public static bool IsUnlocked( int iStageID )
    {
        // Every stage up to the latest reached is open, and the debug switch opens all of them.
        return iStageID <= sLatestStageID || GameDebug.IsUnlockAll();
    }

    /***********************************************************************/
    /// <summary> データ化したステージを超える可能性がある進行状態かどうか </summary>
    /***********************************************************************/
    public static bool IsStageMaxOver()
    {
        // True once the last defined stage has been cleared.
        return sLatestStageID > sMaxID;
    }

    /***********************************************************************/
    /// <summary> ステージのスコアランクを計算する </summary>
    /***********************************************************************/
    public static int CalcScoreRank( Stage iStage, int iScore )
    {
        int aRank = 0;
        // Thresholds are checked from the highest down, so the first match wins: with 1000, 2000
        // and 3000, a score of 2500 gives 2 and a score of 500 gives 0.
        if( iStage.ScoreRank_3 <= iScore )
        {
            aRank = 3;
        }
        else if( iStage.ScoreRank_2 <= iScore && iScore < iStage.ScoreRank_3 )
        {
            aRank = 2;
        }
        else if( iStage.ScoreRank_1 <= iScore && iScore < iStage.ScoreRank_2 )
        {
            aRank = 1;
        }
        return aRank;
    }
    
    /***********************************************************************/
    /// <summary> 初期化処理 </summary>
    /***********************************************************************/
    protected override void Initialize()
    {
        sCurrentStageID  = 1;
        sLatestStageID   = 1;

        sStages          = List;
        sStageMap        = new EL_IDMap<int, Stage>( sStages, 0 );

        foreach( Stage aStage in sStages )
        {
            // チュートリアル用ステージは最大値の計算から除外
            if( aStage.GetID() != TUTORIAL_ID )
            {
                // Excluding the tutorial keeps its 999 from becoming the ceiling that
                // SetCurrentStageID and GetStage use.
                sMaxID = Mathf.Max( aStage.GetID(), sMaxID );
            }

            // ウェーブIDが定義されていない場合ログ表示
            foreach( Stage.WavePoint aWavePoint in aStage.WavePoints )
            {
                // This only logs each unknown WaveID; loading continues with the stage still in
                // the list.
                if( Waves.GetWave( aWavePoint.WaveID ) == null )
                {
                    Debug.LogError( "WaveID does not exist in StageData "
                        + aStage.GetID() + " === " + aWavePoint.WaveID );
                }
            }
        }
    }
}
