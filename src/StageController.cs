/*
 * Turns a stage's wave-point timeline into running waves. SetParam must come before SetStart: it
 * caches the points, the time of the last point and the total enemy count. Each started, unpaused
 * Update spawns a WaveController for every point whose time has come, steps all live controllers,
 * drops the finished ones and then advances the elapsed time. IsFinish reports when no points
 * remain and no controllers are alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageController : MonoBehaviour
{
    // ステージ
    private Stage                    m_Stage;
    // 出現ウェーブ点
    private Stage.WavePoint[]         m_WavePoints;
    // ステージ開始
    private bool                     m_IsStart;
    // 最後のウェーブ点の発生時間（秒）
    private float                     m_TotalSeconds;
    // 最大出現数
    private int                     m_MaxAppearanceCount;
    // 開始からの経過時間（秒）
    private float                     m_Seconds;
    // 次に出現させるウェーブ点のインデックス
    private int                     m_WavePointIndex;
    // ウェーブ管理
    private List<WaveController>     m_WaveControllers;
    // ポーズ
    private bool                    mIsPause;

    /***********************************************************************/
    /// <summary> ステージを引数として出現数を取得 </summary>
    /// <param name="iStage">ステージ</param>
    /// <returns>出現数</returns>
    /***********************************************************************/
    public static int CalcAppearanceCount( Stage iStage )
    {
        int    aAppearanceCount = 0;
        Stage.WavePoint[] aWavePoints = iStage.WavePoints;
        int aWavePointCount = aWavePoints.Length;
        for( int wPointIndex = 0; wPointIndex < aWavePointCount; wPointIndex ++ )
        {
            Wave aWave = Waves.GetWave( aWavePoints[wPointIndex].WaveID );
            Formation aFormation = Formations.GetFormation( aWave.FormationID );
            // Each wave places one enemy per formation point per repeat; e.g. a 4-point formation
            // repeated 3 times plus a 5-point one repeated once gives 17. Every WaveID must
            // resolve to a wave and its FormationID to a formation.
            aAppearanceCount += aFormation.Points.Length * aWave.RepeatCount;
        }
        return aAppearanceCount;
    }

    /***********************************************************************/
    /// <summary> ステージ情報の参照を設定 </summary>
    /***********************************************************************/
    public void SetParam( Stage iStage )
    {
        m_Stage             = iStage;

        m_WavePoints          = m_Stage.WavePoints;
        // The last array entry is taken as the latest time, so the points are expected in
        // ascending Seconds order and the array must hold at least one point.
        m_TotalSeconds      = m_WavePoints[ m_WavePoints.Length - 1 ].Seconds;
        m_MaxAppearanceCount= CalcAppearanceCount( m_Stage );
    }

    /***********************************************************************/
    /// <summary> スタートフラグ更新 </summary>
    /***********************************************************************/
    public void SetStart( bool iIsStart )
    {
        m_IsStart = iIsStart;
    }
    
    /***********************************************************************/
    /// <summary> ポーズ </summary>
    /***********************************************************************/
    public void SetPause( bool iPause )
    {
        mIsPause = iPause;
    }
    
    /***********************************************************************/
    /// <summary> 経過時間を取得 </summary>
    /// <returns>経過時間（秒）</returns>
    /***********************************************************************/
    public float GetSeconds()
    {
        return    m_Seconds;
    }

    /***********************************************************************/
    /// <summary> 最大出現数を取得 </summary>
    /// <returns>最大出現数</returns>
    /***********************************************************************/
    public int GetMaxAppearanceCount()
    {
        return m_MaxAppearanceCount;
    }

    /***********************************************************************/
    /// <summary> ポーズかどうか調べる </summary>
    /***********************************************************************/
    public bool IsPause()
    {
        return mIsPause;
    }

    /***********************************************************************/
    /// <summary>
    ///  終了したかどうか
    /// </summary>
    /// <returns>終了したらtrue</returns>
    /// <remarks>ウェーブが全て消滅しても終了扱いになるため注意</remarks>
    /***********************************************************************/
    public bool IsFinish()
    {
        if( m_WavePointIndex < m_WavePoints.Length )
        {
            return false;
        }
        
        if( m_WaveControllers.Count > 0 )
        {
            return false;
        }
        return true;
    }
    
    /***********************************************************************/
    /// <summary> 更新処理 </summary>
    /***********************************************************************/
    private void Update()
    {
        // Pausing freezes spawning and elapsed time, and active waves are not stepped.
        if( m_IsStart == false )    { return; }
        if( mIsPause )                { return; }
        

        // This is a loop rather than a single check, so several points that fall due in one long
        // frame all spawn together; the first point not yet due stops it, which keeps index order.
        while( m_WavePointIndex < m_WavePoints.Length )
        {
            Stage.WavePoint aWavePoint = m_WavePoints[ m_WavePointIndex ];
            if( aWavePoint.Seconds > m_Seconds ) { break; }
            int aRowPosition = 0;
            if( aWavePoint.IsRandomRowPosition )
            {
                // The integer overload excludes the upper bound, so rows run from 1 to 5.
                aRowPosition = UnityEngine.Random.Range( 1, 6 );
            }
            else
            {
                aRowPosition = aWavePoint.RowPosition;
            }
            Wave            aWave = Waves.GetWave( aWavePoint.WaveID );
            aWave.SetIsAirborne( aWavePoint.IsAirborne );
            aWave.SetIsRandomEnemy( aWavePoint.IsRandomEnemy );
            m_WaveControllers.Add( new WaveController( aWave, aRowPosition ) );
            m_WavePointIndex ++;
        }

        // ウェーブ管理更新
        for( int wControllerIndex = 0; wControllerIndex < m_WaveControllers.Count; wControllerIndex ++ )
        {
            // Finished controllers are nulled in place and removed afterwards, so the list never
            // shifts under the index while this loop runs.
            if( m_WaveControllers[ wControllerIndex ].Execute() == false )
            {
                m_WaveControllers[ wControllerIndex ] = null;
            }
        }
        m_WaveControllers.RemoveAll( IsNull );
        
        // Time advances after spawning, so a point at 0 s fires on the first started frame; the
        // clamp holds time at the last point's time, e.g. 60 s, which still satisfies that point's
        // check.
        m_Seconds = Mathf.Min( m_Seconds + Time.deltaTime, m_TotalSeconds );
    }
    private static bool IsNull( WaveController iTarget )
    {
        return iTarget == null;
    }

    /***********************************************************************/
    /// <summary> 初期化処理 </summary>
    /***********************************************************************/
    private void Awake()
    {
        // State stays empty until SetParam; Update returns early until SetStart(true), so the null
        // points are not read.
        m_Stage              = null;
        m_WavePoints        = null;
        m_IsStart           = false;
        m_TotalSeconds      = 0.0f;
        m_Seconds           = 0.0f;
        m_WavePointIndex    = 0;
        m_MaxAppearanceCount= 0;
        m_WaveControllers   = new List<WaveController>();
        mIsPause              = false;
    }
}
