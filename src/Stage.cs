/*
 * Holds one stage's imported settings: its ID for map lookups, three score thresholds, enemy and
 * coin growth rates, and the timed wave points that StageController spawns, plus a high score and
 * rank kept at run time.
 */
using UnityEngine;
using System;

[Serializable]
public class Stage : EL_IDMapValue<int>
{
    // ステージID
    public int StageID;
    // スコアランク
    public int ScoreRank_1;
    public int ScoreRank_2;
    public int ScoreRank_3;
    // 各リソースの伸び率
    public float EnemyAbilityRate;
    public float EnemySpeedRate;
    public float CoinRate;
    
    // 出現ウェーブ点データ
    public WavePoint[] WavePoints;
    
    // ハイスコアデータ
    private int m_HighScores;
    // ハイスコアランク
    private int m_ScoreRank;

    /// <summary>
    /// Each point fires once StageController's elapsed time reaches Seconds; a random row position
    /// takes an integer from 1 to 5 instead of RowPosition.
    /// </summary>
    [Serializable]
    public class WavePoint
    {
        // 発生時間（秒）
        public float Seconds;
        // ウェーブID
        public int WaveID;
        // 左右の列配置
        public int RowPosition;
        // 左右の列をランダムにする
        public bool IsRandomRowPosition;
        // エネミーをランダムにする
        public bool IsRandomEnemy;
        // 空中に発生させるかどうか
        public bool IsAirborne;
        /// <summary>
        /// RowPosition and both random flags are not set here, so they keep their language defaults
        /// of 0 and false.
        /// </summary>
        public WavePoint()
        {
            Seconds             = 0.0f;
            WaveID              = 0;
            IsAirborne            = false;
        }
    }

    /***********************************************************************/
    /// <summary> ステージIDを取得 </summary>
    /***********************************************************************/
    public int GetID()
    {
        return StageID;
    }

    /***********************************************************************/
    /// <summary> ハイスコアを取得 </summary>
    /***********************************************************************/
    public int GetHighScores()
    {
        return m_HighScores;
    }

    /***********************************************************************/
    /// <summary> ハイスコアを設定 </summary>
    /***********************************************************************/
    public void SetHighScores( int iScore )
    {
        m_HighScores = iScore;
    }

    /***********************************************************************/
    /// <summary> スコアランクを取得する </summary>
    /***********************************************************************/
    public int GetScoreRank()
    {
        return m_ScoreRank;
    }
    
    /***********************************************************************/
    /// <summary> スコアランクを設定する </summary>
    /***********************************************************************/
    public void SetScoreRank( int iRank )
    {
        m_ScoreRank = iRank;
    }

    // A copy of this stage, for the stages past the last defined one that reuse its data.
    public Stage Clone()
    {
        // MemberwiseClone is shallow, so the copy shares the WavePoints array and its points with
        // the original; only the copy's own value fields can change independently.
        return ( Stage )MemberwiseClone();
    }
}
