/*
 * Builds a static grid of enemy spawn positions in Awake from this object's position and its Row,
 * Column and Distance fields. GenerateEnemy then spawns a pooled enemy at an indexed point or a
 * given position. It pops an enemy from EnemyPool, either places it or attaches a parachute, and
 * activates it. It then applies the current stage's rates and starts the enemy in WALK or
 * AIRBORNE.
 */
using UnityEngine;
using System;

/// <SUMMARY>
///     敵の出現ポイント
/// </SUMMARY>
public class EnemyPoints : MonoBehaviour
{
    // 最大列
    // 最大行
    // 行ごとの差
    public int      Row;
    public int      Column;
    public float    Distance;

    //敵出現ポイントの配列
    private static Vector3[] s_Points = null;

/// <SUMMARY>
///     point を取得
/// </SUMMARY>
    public static Vector3 GetPoint( int iIndex )
    {
        // s_Points is null until Awake fills it. It is static, so the last EnemyPoints to wake
        // defines the points.
        return s_Points[iIndex];
    }

/// <SUMMARY>
///     point を取得(random)
/// </SUMMARY>
    public static Vector3 GetPointRandom()
    {
        return s_Points[UnityEngine.Random.Range( 0, s_Points.Length )];
    }

/// <SUMMARY>
///     指定した point に敵を生成する
/// </SUMMARY>
    public static GameObject GenerateEnemy( Enemy iEnemy, int iIndex, bool iIsAirBorne )
    {
        var tPosition = GetPoint( iIndex );

        return GenerateEnemy( iEnemy, tPosition, iIsAirBorne );
    }

/// <SUMMARY>
///     指定した point に敵を生成する
/// </SUMMARY>
    public static GameObject GenerateEnemy( Enemy iEnemy, Vector3 iPoint, bool iIsAirBorne )
    {
        var tEnemy = EnemyPool.Pop( iEnemy.GetID() );
        if(iIsAirBorne)
        {
            // For an airborne spawn the point becomes the parachute's local position under the
            // enemy's parent; the enemy itself is not moved here.
            tEnemy.AttachParachute( iPoint );
        }
        else
        {
            tEnemy.transform.position = iPoint;
            tEnemy.transform.rotation = Quaternion.identity;
        }
        tEnemy.gameObject.SetActiveRecursively( true );

        var tStage = Stages.GetStage( Stages.GetCurrentStageID() );
        tEnemy.SetupParam( iEnemy, tStage.EnemyAbilityRate, tStage.EnemySpeedRate, tStage.CoinRate );
        tEnemy.ChangeFSMState(iIsAirBorne ? ENEMY_STATE.AIRBORNE : ENEMY_STATE.WALK );

        return tEnemy.gameObject;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    private void Awake()
    {
        //Arrayのサイズ確保
        s_Points = new Vector3[Row * Column];
        
        //列全体のDistance
        float   tRowDistance   = Distance * Row;
        
        //第１列目のX座標
        float   tPositionX  = tRowDistance / -2.0f + Distance / 2.0f ;
        
        // The row is centred on x = 0. With Row 4 and Distance 1 the first x is -4 / 2 + 0.5 =
        // -1.5, giving -1.5, -0.5, 0.5 and 1.5.
        Vector3 tCachePosition = transform.position;
        int     tIndex  = 0;
        
        
        //モンスターの出現ポイントを算出
        for(int i = 0; i < Column; i++)
        {
            // Each position depends only on j, so each of the Column passes repeats the same row;
            // the index is i * Row + j.
            for(int j = 0; j < Row; j++)
            {
                Vector3 tPosition = new Vector3(tPositionX + Distance * j, 0.0f, 0.0f);

                // Indices below 21 are shifted by +1.32 on x and those above 83 by -1.32, before z
                // is derived from x.
                if(j < 21)
                {
                    tPosition = new Vector3(tPositionX + 1.32f + Distance * j, 0.0f, 0.0f);
                }
                if(83 < j)
                {
                    tPosition = new Vector3(tPositionX - 1.32f + Distance * j, 0.0f, 0.0f);
                }

                // z = (|x| * 0.3)^2 bends the row into a parabola: x 5 gives z 2.25, and x 0 gives
                // z 0.
                tPosition.z = Mathf.Abs(tPosition.x) * 0.3f;
                tPosition.z = tPosition.z * tPosition.z;

                s_Points[tIndex] = tCachePosition + tPosition;
                tIndex++;
            }
        }
    }
}
