/*
 * Holds one wave's record: the formation it uses, how many times that formation repeats, and the
 * enemy IDs to use. GetID lets an EL_IDMap key waves by ID. The airborne and random-enemy flags
 * are private fields, so Unity does not serialize them; they hold values only after their setters
 * are called.
 */
using UnityEngine;
using System;

/// <summary>
/// ウェーブデータ：フォーメーションに出現させる敵とその繰り返し回数
/// </summary>
[Serializable]
public class Wave : EL_IDMapValue<int>
{
    // ウェーブID
    public int      ID;
    // フォーメーションID
    public int      FormationID;
    // フォーメーションの繰り返し回数
    public int      RepeatCount;
    // 出現させる敵のID（出現ポイントの順、足りない分は先頭から繰り返す）
    public int[]    EnemyIDs;
    // 空中に発生させるかどうか
    private bool    mIsAirborne;
    // エネミーをランダムにする
    private bool    mIsRandomEnemy;

    public int GetID()
    {
        return ID;
    }

    public void SetIsAirborne( bool iIsAirborne )
    {
        mIsAirborne = iIsAirborne;
    }

    public bool IsAirborne()
    {
        return mIsAirborne;
    }

    public void SetIsRandomEnemy( bool iIsRandom )
    {
        mIsRandomEnemy = iIsRandom;
    }

    public bool IsRandomEnemy()
    {
        return mIsRandomEnemy;
    }
}
