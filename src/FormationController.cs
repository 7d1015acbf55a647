/*
 * Spawns one formation over time. Each Execute call spawns every point whose Seconds has been
 * reached and then adds the frame time. It returns false once all points have been spawned.
 */
using UnityEngine;

/// <SUMMARY>
///     FormationController
/// </SUMMARY>
public class FormationController
{
    // フォーメション
    private Formation   mFormation;

    // 敵リスト
    private Enemy[]     mEnemies;

    // index
    private int         mIndex;
    
    // 経過時間
    private float       mSeconds;
    private int     mRowPosition;

    /// <SUMMARY>
    ///     constructor
    /// </SUMMARY>
    public FormationController( Enemy[] iEnemies, Formation iFormation, int iRowPosition )
    {
        mEnemies        = iEnemies;
        mFormation      = iFormation;
        mRowPosition    = iRowPosition; 
        mIndex          = 0;
        mSeconds        = 0.0f;
    }

    /// <SUMMARY>
    ///     Execute
    /// 並び順にEnemyを生成する
    /// </SUMMARY>
    public bool Execute()
    {
        // インデックスが最大であれば即帰る
        if( mIndex >= mFormation.Points.Length )
        {
            return false;
        }


        // そのときの敵配列インデックス数とフォーメーション配列インデックス数でまわす

        while( mIndex < mFormation.Points.Length && mIndex < mEnemies.Length )
        {
            // 敵が出現する

            // 時間を計測する
            // 出現時間に達しているかどうか
            FormationPoint  tPoint  = mFormation.Points[ mIndex ];

            // Points are checked in array order, and the loop stops at the first one not yet due,
            // so a later point that is due waits behind an earlier one. The loop also stops at the
            // end of the enemy array.
            if( tPoint.Seconds > mSeconds )
            {
                break;
            }

            // 敵を指定した位置に生成
            Enemy   tEnemy      = mFormation.IsRandomEnemy()
                            ? mEnemies[ Random.Range( 0, mEnemies.Length ) ]
                            : mEnemies[ mIndex ];
            if( mFormation.IsAirborne() )
            {
                GenerateAirborne( tEnemy );
            }
            else
            {
                Generate( tEnemy, tPoint );
            }

            ++mIndex;
        }

        // Time is added after spawning, so the first call only spawns points with Seconds of 0 or
        // less.
        mSeconds   += Time.deltaTime;

        return true;
    }

/// <SUMMARY>
///     Generate
/// </SUMMARY>
    private void Generate( Enemy iEnemy, FormationPoint iPoint )
    {
        // Rows are 21 indices apart, so row 2, point 5 gives index 5 + 21 = 26.
        EnemyPoints.GenerateEnemy( iEnemy, iPoint.PointNumber + (mRowPosition-1)*21, false);
    }

    private void GenerateAirborne( Enemy iEnemy )
    {
        // An airborne spawn ignores the point's number and drops at a random x between -3 and 3,
        // at height 3.5 and z -7.
        EnemyPoints.GenerateEnemy( iEnemy, new Vector3(Random.Range(-3f, 3.0f), 3.5f, -7.0f), true );
    }
}
