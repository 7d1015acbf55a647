/*
 * Keeps a stack of inactive EnemyControllers for each enemy ID, so enemies are reused instead of
 * recreated. Pop takes an enemy from its ID's stack, creating one from the prefab when the stack
 * is empty. Push is called as an enemy leaves the DEAD state; it resets the enemy and puts it
 * back. s_ActiveCount tracks how many enemies are out. Initialize creates the map, and Start adds
 * an empty stack for each ID in Enemies.GetEnemies().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <SUMMARY>
///     敵プール
/// </SUMMARY>
public class EnemyPool : EL_Singleton<EnemyPool>
{
    // const
    private const string OBJECT_NAME = "EnemyPool";

    // member
    private static Transform    s_EnemyParent;

    private static int          s_ActiveCount;
    private static Dictionary<int, Stack<EnemyController>>  s_EnemyStackMap;

/// <SUMMARY>
///     アクティブ数を取得
/// </SUMMARY>
    public static int GetActiveCount()
    {
        return s_ActiveCount;
    }

/// <SUMMARY>
///     Push
/// </SUMMARY>
    public static void Push( int iEnemyID, EnemyController iEnemy )
    {
        iEnemy.InitParam();
        iEnemy.enabled      = false;
        // The dictionary indexer throws for an iEnemyID that got no stack when Start ran.
        s_EnemyStackMap[iEnemyID].Push( iEnemy );
        // Clamped so that an extra Push cannot drive the count below zero.
        s_ActiveCount       = Mathf.Max( s_ActiveCount-1, 0 );
    }

/// <SUMMARY>
///     Pop
/// </SUMMARY>
    public static EnemyController Pop( int iEnemyID )
    {
        if( s_EnemyStackMap[iEnemyID].Count <= 0 )
        {
            CreateEnemy( iEnemyID, 1 );
        }

        // Pop enables the controller and applies stage-scaled stats but leaves the GameObject
        // inactive; EnemyPoints.GenerateEnemy activates it.
        var tEnemy = s_EnemyStackMap[iEnemyID].Pop();
        tEnemy.enabled = true;

        var tStage = Stages.GetStage(Stages.GetCurrentStageID());
        tEnemy.SetupParam( Enemies.GetEnemy( iEnemyID ), tStage.EnemyAbilityRate, tStage.EnemySpeedRate, tStage.CoinRate );

        s_ActiveCount++;

        return tEnemy;
    }

/// <SUMMARY>
///     CreateEnemy
/// </SUMMARY>
    private static void CreateEnemy( int iEnemyID, int iCount )
    {
        Stack<EnemyController>  tStack          = s_EnemyStackMap[iEnemyID];
        // IDs are zero-padded to two digits, so ID 7 loads Enemies/Enemy_07.
        string                  tResourcesPath  = string.Format("Enemies/Enemy_{0:00}", iEnemyID);
        Transform               tResource       = ResourceManager.Load<Transform>(tResourcesPath);

        for (int i = 0; i < iCount; i++)
        {
            var tTransform = SceneManager.Instantiate<Transform>(tResource, false);
            SceneManager.SetParent(tTransform, s_EnemyParent);
            // New instances wait inactive, far below the scene, under the pool's transform.
            tTransform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);

            var tEnemy = tTransform.GetComponent<EnemyController>();
            tTransform.gameObject.SetActiveRecursively(false);

            tStack.Push(tEnemy);

            tTransform = null;
        }

        tResource = null;
    }

/// <SUMMARY>
///     MonoBehaviourから呼ばれるコールバック
/// </SUMMARY>
    private void Start()
    {
        s_EnemyParent           = transform;

        var tEnemies = Enemies.GetEnemies();
        if( tEnemies == null )
        {
            return;
        }
        int tEnemiesLength  = tEnemies.Length;
        int i;
        for(i = 0; i < tEnemiesLength; i++ )
        {
            // Assigning through the indexer replaces any stack already stored under that ID, so a
            // duplicate ID in the list leaves a single empty stack.
            s_EnemyStackMap[tEnemies[i].GetID()] = new Stack<EnemyController>();
        }
    }

/// <SUMMARY>
///     初期化
/// </SUMMARY>
    protected override void Initialize()
    {
        s_EnemyParent           = transform;
        s_ActiveCount           = 0;
        s_EnemyStackMap         = new Dictionary<int, Stack<EnemyController>>();
    }
}
