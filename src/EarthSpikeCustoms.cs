/*
 * Indexes imported earth-spike upgrade rows by RankID. GetCustom needs Initialize to have run and
 * returns null for an unknown rank. ReflectCustomValue reads its fields directly, so every nonzero
 * rank it uses must be present.
 */
using UnityEngine; 

[System.Serializable]
public class EarthSpikeCustom : EL_IDMapValue<int>
{
	public int RankID;
	public int UpgradeCost;
	public float Power;
	public float Interval;
	public int AttackCount;

	public int GetID() { return this.RankID; }
}


public class EarthSpikeCustoms : EL_XMLImportSingleton<EarthSpikeCustoms>
{
	public EarthSpikeCustom[] List;


	private static EarthSpikeCustom[] s_Customs = null;
	private static EL_IDMap<int, EarthSpikeCustom> s_CustomMap;


	public static EarthSpikeCustom GetCustom(int iRankID)
	{
		if(s_CustomMap.ContainsKey(iRankID) == true) {return s_CustomMap.Get(iRankID); }
		return null;
	}


	protected override void Initialize()
	{
		s_Customs = List;
		s_CustomMap = new EL_IDMap<int, EarthSpikeCustom>(s_Customs);
	}
}
