using UnityEngine;

/// <summary>
/// ウェーブ管理：ウェーブのフォーメーションを繰り返し回数分出現させる
/// </summary>
public class WaveController
{
    // フォーメーション
    private Formation           mFormation;
    // 出現ポイント順の敵（フォーメーションのポイント数分）
    private Enemy[]             mEnemies;
    // 左右の列配置
    private int                 mRowPosition;
    // 繰り返し回数
    private int                 mRepeatCount;
    // 実行済みの回数
    private int                 mRepeatIndex;
    // 空中に発生させるかどうか
    private bool                mIsAirborne;
    // エネミーをランダムにする
    private bool                mIsRandomEnemy;
    // 実行中のフォーメーション
    private FormationController mFormationController;

    /// <summary>
    /// constructor: the wave's flags are taken now, since the wave data is shared.
    /// </summary>
    public WaveController( Wave iWave, int iRowPosition )
    {
        mFormation      = Formations.GetFormation( iWave.FormationID );
        mRowPosition    = iRowPosition;
        mRepeatCount    = iWave.RepeatCount;
        mRepeatIndex    = 0;
        mIsAirborne     = iWave.IsAirborne();
        mIsRandomEnemy  = iWave.IsRandomEnemy();

        // One enemy per point, so every point is sent (StageController.CalcAppearanceCount).
        mEnemies = new Enemy[ mFormation.Points.Length ];
        for( int i = 0; i < mEnemies.Length; i++ )
        {
            mEnemies[ i ] = Enemies.GetEnemy( iWave.EnemyIDs[ i % iWave.EnemyIDs.Length ] );
        }
        mFormationController = new FormationController( mEnemies, mFormation, mRowPosition );
    }

    /// <summary>
    /// Execute: false once the formation has been sent RepeatCount times.
    /// </summary>
    public bool Execute()
    {
        while( mRepeatIndex < mRepeatCount )
        {
            // The formation is shared, so this wave's flags are set before each step.
            mFormation.SetIsAirborne( mIsAirborne );
            mFormation.SetIsRandomEnemy( mIsRandomEnemy );
            if( mFormationController.Execute() )
            {
                return true;
            }
            mFormationController = new FormationController( mEnemies, mFormation, mRowPosition );
            mRepeatIndex ++;
        }
        return false;
    }
}
