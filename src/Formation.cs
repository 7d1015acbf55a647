using UnityEngine;

/// <SUMMARY>
///     Formation
/// </SUMMARY>
[System.Serializable]
public class Formation
{
    // member
    public int                  ID;             // ID
    public FormationPoint[]     Points;         // 出現ポイント
    /// <summary>
    /// These flags are private and not serialized, so they must be set in code each time.
    /// </summary>
    private bool                mIsAirborne;
    private bool                mIsRandomEnemy;

/// <SUMMARY>
///     GetID
/// </SUMMARY>
    public int GetID()
    {
        return ID;
    }

/// <SUMMARY>
///     SetIsAirborne
/// </SUMMARY>
    public void SetIsAirborne( bool iIsAirborne )
    {
        mIsAirborne = iIsAirborne;
    }

/// <SUMMARY>
///     IsAirborne
/// </SUMMARY>
    public bool IsAirborne()
    {
        return mIsAirborne;
    }

/// <SUMMARY>
///     SetIsRandom
/// </SUMMARY>
    public void SetIsRandomEnemy( bool iIsRandom )
    {
        mIsRandomEnemy = iIsRandom;
    }

/// <SUMMARY>
///     GetIsRandom
/// </SUMMARY>
    public bool IsRandomEnemy()
    {
        return mIsRandomEnemy;
    }
}
