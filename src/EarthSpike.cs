/*
 * Keeps the earth-spike ability's static state. SetupCustomRank gives the power, interval and
 * attack-count entries the same rank. ReflectCustomValue then turns those ranks into values taken
 * from EarthSpikeCustoms, which EarthSpikeController.SetParam reads. SetupCustomRank must run
 * before ReflectCustomValue.
 */
using UnityEngine; 

public class EarthSpike : EL_Singleton<EarthSpike>
{
	public enum CUSTOM
	{
		POWER,
		INTERVAL,
		ATTACK_COUNT,

		/// <summary>
		/// Not a custom kind itself; its value of 3 sizes s_CustomRanks.
		/// </summary>
		COUNT,
	}


	private static int s_CurrentCustomRank;
	private static int[] s_CustomRanks;
	private static float s_Power;
	private static float s_AttackInterval;
	private static int s_AttackCount;
	private static bool s_IsActive;


    public static int GetCurrentCustomRank() { return s_CurrentCustomRank; }
	public static float GetPower() { return s_Power; }
	public static float GetAttackInterval() { return s_AttackInterval; }
	public static int GetAttackCount() { return s_AttackCount; }
	public static bool IsActive() { return s_IsActive; }
	public static void SetActive(bool iActive) { s_IsActive = iActive; }

	private static void SetCustomRank(CUSTOM iCustom, int iRank) { s_CustomRanks[(int)iCustom] = iRank; }
	private static int GetCustomRank(CUSTOM iCustom) { return s_CustomRanks[(int)iCustom]; }
	public static void SetupCustomRank(int iRank)
	{
		s_CurrentCustomRank = iRank;
		s_CustomRanks = new int[(int)CUSTOM.COUNT];
		SetCustomRank(CUSTOM.POWER , s_CurrentCustomRank);
		SetCustomRank(CUSTOM.INTERVAL , s_CurrentCustomRank);
		SetCustomRank(CUSTOM.ATTACK_COUNT , s_CurrentCustomRank);
	}


	public static void ReflectCustomValue()
	{
        // At rank 0 every value is zero and no table lookup is made, so rank 0 need not exist in
        // EarthSpikeCustoms.
        if(s_CurrentCustomRank == 0)
        {
            s_Power = 0.0f;
            s_AttackInterval = 0.0f;
            s_AttackCount = 0;
            return;
        }


        s_Power = EarthSpikeCustoms.GetCustom(GetCustomRank(CUSTOM.POWER)).Power;
		s_AttackInterval = EarthSpikeCustoms.GetCustom(GetCustomRank(CUSTOM.INTERVAL)).Interval;
		s_AttackCount = EarthSpikeCustoms.GetCustom(GetCustomRank(CUSTOM.ATTACK_COUNT)).AttackCount;
	}


	protected override void Initialize()
	{
		s_Power = 0.0f;
		s_AttackInterval = 0.0f;
		s_AttackCount = 0;
		s_IsActive = false;

		// Starts at rank 0 with the ability turned off.
		SetupCustomRank(0);
	}
}
