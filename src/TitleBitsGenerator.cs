/*
 * Fills the title screen with enemies: once more than 1.5 s have built up it spawns a row of 13
 * pooled enemies in the TITLE state, and it stops after 15 rows.
 */
using UnityEngine;

public class TitleBitsGenerator : MonoBehaviour
{
    float mRowSeconds;
    int mRowCount;
    int mLaneCount = 13;
    int mMaxRowCount = 15;

    /**********************************************************************/
    /// <summary> 更新 </summary>
    /**********************************************************************/
    void Update()
    {
        if( this.mRowCount >= this.mMaxRowCount ) { return; }

        if( this.mRowSeconds > 1.5f )
        {
            for( int i=0; i<this.mLaneCount; i++ )
            {
                // This picks enemy type 1 to 7, because the integer overload excludes 8.
                EnemyController aEnemy
                    = EnemyPool.Pop( Random.Range( 1, 8 ) );
                SceneManager.SetParent( aEnemy.transform, SceneManager.GetSceneRoot() );
                aEnemy.gameObject.SetActiveRecursively( true );
                aEnemy.enabled = true;
                // Each lane steps back diagonally by 0.2 in x and z: lane 0 is at (7.8, 0, -15)
                // and lane 12 is at (5.4, 0, -17.4).
                aEnemy.transform.position = new Vector3( 7.8f - 0.2f * i, 0, -15 - 0.2f * i );
                aEnemy.transform.rotation = Quaternion.Euler( 0, 325, 0 );
                aEnemy.ChangeFSMState( ENEMY_STATE.TITLE );
            }

            this.mRowCount++;
            this.mRowSeconds = 0;
        }

        this.mRowSeconds += Time.deltaTime;
    }
}
