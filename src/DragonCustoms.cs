/*
 * Holds imported upgrade tables. Each DragonCustom is one rank keyed by RankID, with per-dragon
 * CustomRate rows keyed by DragonID, and DragonCustoms indexes the ranks.
 */
using UnityEngine; 

[System.Serializable]
public class DragonCustom : EL_IDMapValue<int>
{
    public int RankID;
    public CustomRate[] CustomRateList;

    [System.Serializable]
    public class CustomRate : EL_IDMapValue<int>
    {
        public int DragonID;
        public int UpgradeCost;
        public float Power;
        public float Interval;
        public float Range;
        public float Cost;
        public float AntiCost;
        public float AttackPoint;
        public float SlowSeconds;
        public float SlowRate;
        public float AcidSeconds;
        public float AcidParSeconds;
        public float AcidPower;
        public float SpecializedRate;

        public int GetID() { return this.DragonID; }
    }


    private EL_IDMap<int, CustomRate> m_CustomRateMap;


    public int GetID() { return this.RankID; }

    public CustomRate GetCustomRate(int iDragonID)
    {
        // The map is built on the first lookup. A DragonID that is absent from CustomRateList
        // yields null.
        if(this.m_CustomRateMap == null) { this.m_CustomRateMap = new EL_IDMap<int, CustomRate>(this.CustomRateList); }
        if(this.m_CustomRateMap.ContainsKey(iDragonID) == true) {return this.m_CustomRateMap.Get(iDragonID); }
        return null;
    }
}


public class DragonCustoms : EL_XMLImportSingleton<DragonCustoms>
{
    public DragonCustom[] List;


    private static DragonCustom[] s_Customs = null;
    private static EL_IDMap<int, DragonCustom> s_CustomMap;


    public static DragonCustom GetCustom(int iRankID)
    {
        // Reads the static map, so Initialize must have run first. An unknown rank returns null.
        if(s_CustomMap.ContainsKey(iRankID) == true) {return s_CustomMap.Get(iRankID); }
        return null;
    }


    protected override void Initialize()
    {
        // Keeping these in statics lets GetCustom be called without the instance.
        s_Customs = List;
        s_CustomMap = new EL_IDMap<int, DragonCustom>(s_Customs);
    }
}
