/*
 * Saves player progress to PlayerPrefs and restores it into the game's static systems: tutorials,
 * dragons, tower, earth spike, coins, stages, achievements, daily bonuses and sound volumes. Load
 * runs from Initialize and reads each value with a default that applies when the key is absent.
 * Save writes the same keys back and flushes them, and is called unforced when the app pauses or
 * quits. Every key is a prefix joined to a key name by the private helpers, so Load and Save must
 * build identical strings for a value to round-trip.
 */
using System;

using UnityEngine;

// ゲーム内で保存する情報（プレイヤー情報等）
public class GameData : EL_Singleton<GameData>
{
    #region [ メンバ宣言 ]
    // バージョン
    public const int MAJOR_VERSION = 0;
    public const int MINOR_VERSION = 1;

    // プレフィックス
    const string PREFIX_DRAGON      = "Dragon_{0:000}";
    const string PREFIX_TOWER       = "Tower_";
    const string PREFIX_EARTH_SPIKE = "EarthSpike_";
    const string PREFIX_COIN        = "Coin_";
    const string PREFIX_STAGES      = "ST_";
    /// <summary>
    /// Stage ID 3 gives "ST_003_", so its high score is stored under "ST_003_HighScore"; the bare
    /// "ST_" prefix holds the current and latest stage IDs instead.
    /// </summary>
    const string PREFIX_STAGE_FORMAT= "ST_{0:000}_";
    const string PREFIX_ACHIEVEMENT = "Achievement_";
    const string PREFIX_DAILY_BONUS = "DB_";
    const string PREFIX_TUTORIAL_BATTLE = "TU_BATTLE_";
    const string PREFIX_TUTORIAL_BRIEFING = "TU_BRIEFING_";

    // キー
    const string KEY_OBLITERATEBITSCOUNT= "ObliterateBitsCount";

    const string KEY_MAJOR_VERSION      = "MajorVersion";
    const string KEY_MINOR_VERSION      = "MinorVersion";
    const string KEY_ID                 = "ID";
    const string KEY_COUNT              = "Count";
    const string KEY_UNLOCKED           = "Unlocked";
    const string KEY_CURRENT_ID         = "CurrentID";
    const string KEY_LATEST_ID          = "LatestID";
    const string KEY_CUSTOM_RANK        = "CustomRank";
    const string KEY_IS_ACTIVE          = "IsActive";
    const string KEY_INDEX              = "Index";
    const string KEY_LAST_DATE          = "LastDate";
    const string KEY_HIGH_SCORE         = "HighScore";
    const string KEY_SCORE_RANK         = "ScoreRank";
    const string KEY_BGM_VOLUME         = "BGM_Volume";
    const string KEY_SE_VOLUME          = "SE_Volume";
    const string KEY_IS_FINISH          = "IsFinish";

    #endregion

    #region [ 関数 ]

    /// <summary>
    /// With nothing saved, the defaults give rank 1 for dragons and the tower, rank 0 and inactive
    /// for the earth spike, zero coins, stage 1 and full volume. The arrays from Dragons.GetDragons
    /// and Stages.GetStages are dereferenced, so those tables must already be set up when this
    /// runs.
    /// </summary>
    public static void Load()
    {
        // Stored as 0 or 1; any non-zero value counts as finished.
        BattleTutorial.SetFinish(GetInt(PREFIX_TUTORIAL_BATTLE,KEY_IS_FINISH,  0) != 0);
        BriefingTutorial.SetFinish(GetInt(PREFIX_TUTORIAL_BRIEFING,KEY_IS_FINISH,  0) != 0);

        // ドラゴン
        Dragon[] dragons = Dragons.GetDragons();
        for(int i = 0, count = dragons.Length; i < count; ++i)
        {
            Dragon dragon               = dragons[i];
            string prefix               = string.Format(PREFIX_DRAGON, dragon.DragonID);
            dragon.SetupCustomRank(GetInt(prefix, KEY_CUSTOM_RANK, 1));
            // ReflectCustomValue is called for each dragon right after its rank is set, the same
            // SetupCustomRank-then-ReflectCustomValue order used for the tower and the earth
            // spike.
            dragon.ReflectCustomValue();
        }

        Tower.SetupCustomRank(GetInt(PREFIX_TOWER, KEY_CUSTOM_RANK, 1));
        Tower.ReflectCustomValue();
        EarthSpike.SetupCustomRank(GetInt(PREFIX_EARTH_SPIKE,KEY_CUSTOM_RANK, 0));
        EarthSpike.ReflectCustomValue();
        // Unlike the tutorial flags, only the exact value 1 turns the earth spike on.
        EarthSpike.SetActive(GetInt(PREFIX_EARTH_SPIKE,KEY_IS_ACTIVE, 0) == 1);
        Coin.Set(GetInt(PREFIX_COIN, KEY_COUNT, 0));

        // ステージ情報
        Stages.SetCurrentStageID(GetInt(PREFIX_STAGES, KEY_CURRENT_ID, 1));
        Stages.SetLatestStageID(GetInt(PREFIX_STAGES, KEY_LATEST_ID, 1));
        Stage[] stages = Stages.GetStages();
        foreach ( Stage stage in stages)
        {
            string prefix = string.Format(PREFIX_STAGE_FORMAT, stage.GetID());
            stage.SetHighScores(GetInt(prefix,KEY_HIGH_SCORE,0));
            stage.SetScoreRank(GetInt(prefix,KEY_SCORE_RANK,0));
        }

        // アチーブメント
        Achievement.SetObliterateBitsCount( GetInt(PREFIX_ACHIEVEMENT, KEY_OBLITERATEBITSCOUNT, 0) );

        // デイリーボーナス
        DailyBonuses.SetPayableBonusCount(GetInt(PREFIX_DAILY_BONUS, KEY_COUNT, 1));
        // With nothing saved, the payable count defaults to 1 and the index to 0.
        DailyBonuses.SetPayableBonusIndex(GetInt(PREFIX_DAILY_BONUS, KEY_INDEX, 0));
        string dateString = GetString(PREFIX_DAILY_BONUS, KEY_LAST_DATE, null);
        // On first run the key is missing and null comes back, so the last bonus date is only set
        // when a value was saved. DateTime.Parse reads the text with the invariant culture, the same
        // one ToString in Save used to write it, so a change of the device's language keeps it readable.
        if (null != dateString && dateString != string.Empty)
        {
            DailyBonuses.SetLastBonusDate(DateTime.Parse(dateString, System.Globalization.CultureInfo.InvariantCulture));
        }
        

        // ボリューム設定

        SoundManager.SetVolumeBGM( GetFloat(KEY_BGM_VOLUME,1.0f) );
        SoundManager.SetVolumeSE( GetFloat(KEY_SE_VOLUME,1.0f) );
       
    }

    /// <summary>
    /// When iIsForce is false, the call does nothing while the current scene is BATTLE, and this
    /// also covers the pause and quit callbacks during a battle. A forced save goes straight on to
    /// write every value.
    /// </summary>
    public static void Save(bool iIsForce)
    {
        // バトル中の保存を禁止
        if (!iIsForce)
        {
            if (SceneManager.GetCurrentScene() == Game.Scene.BATTLE) { return; }
        }     

        // バージョン登録
        SetInt(KEY_MAJOR_VERSION, MAJOR_VERSION);
        // The version keys have no prefix, so they are stored as plain "MajorVersion" and
        // "MinorVersion".
        SetInt(KEY_MINOR_VERSION, MINOR_VERSION);

        SetInt(PREFIX_TUTORIAL_BATTLE,KEY_IS_FINISH,  BattleTutorial.IsFinish() ? 1 : 0);
        SetInt(PREFIX_TUTORIAL_BRIEFING,KEY_IS_FINISH,  BriefingTutorial.IsFinish() ? 1 : 0);

        // ドラゴン
        Dragon[] dragons = Dragons.GetDragons();
        for(int i = 0, count = dragons.Length; i < count; ++i)
        {
            Dragon dragon = dragons[i];
            string prefix = string.Format(PREFIX_DRAGON, dragon.DragonID);
            // Uses the same formatted prefix as Load, so the rank written here is the one the next
            // Load reads back.
            SetInt(prefix, KEY_CUSTOM_RANK, dragon.GetCurrentCustomRank());
            
        }

        SetInt(PREFIX_TOWER , KEY_CUSTOM_RANK, Tower.GetCurrentCustomRank()     );
        SetInt(PREFIX_EARTH_SPIKE , KEY_CUSTOM_RANK, EarthSpike.GetCurrentCustomRank()     );
        SetInt(PREFIX_EARTH_SPIKE , KEY_IS_ACTIVE, EarthSpike.IsActive()? 1 : 0     );
        SetInt(PREFIX_COIN, KEY_COUNT, Coin.Get()                               );


        // ステージは強制セーブ時のみここで保存
        // 通常保存時はステージクリア時にその都度保存
        if (iIsForce)
        {
            Stage[] stages = Stages.GetStages();
            foreach ( Stage stage in stages)
            {
                string prefix = string.Format(PREFIX_STAGE_FORMAT, stage.GetID());
                SetInt(prefix, KEY_HIGH_SCORE, stage.GetHighScores());
                SetInt(prefix, KEY_SCORE_RANK, stage.GetScoreRank());
            }
        }
        // The current and latest stage IDs are written on every save, forced or not, unlike the
        // per-stage scores above.
        SetInt(PREFIX_STAGES, KEY_CURRENT_ID, Stages.GetCurrentStageID()    );
        SetInt(PREFIX_STAGES, KEY_LATEST_ID, Stages.GetLatestStageID()    );


        // アチーブメント
        SetInt( PREFIX_ACHIEVEMENT, KEY_OBLITERATEBITSCOUNT, Achievement.GetObliterateBitsCount()   );

        // デイリーボーナス
        SetString(PREFIX_DAILY_BONUS, KEY_LAST_DATE, DailyBonuses.GetLastBonusDate().ToString(System.Globalization.CultureInfo.InvariantCulture)  );
        SetInt(PREFIX_DAILY_BONUS, KEY_COUNT, DailyBonuses.GetPayableBonusCount()   );
        SetInt(PREFIX_DAILY_BONUS, KEY_INDEX, DailyBonuses.GetPayableBonusIndex()   );


        // ボリューム
        SetFloat(KEY_BGM_VOLUME,    SoundManager.GetVolumeBGM()   );
        SetFloat(KEY_SE_VOLUME,    SoundManager.GetVolumeSE()   );

        // Forces the pending PlayerPrefs changes to be written to storage now, instead of waiting
        // for Unity to write them later.
        PlayerPrefs.Save();
    }


    /// <summary>
    /// The order matters. The volumes are captured before DeleteAll, and Load then resets every
    /// value to its default, which sets both volumes to 1.0. The captured volumes are put back, and
    /// Save(true) stores the result even during a battle, including the reset stage scores.
    /// </summary>
    public static void Reset()
    {
        float bgm = SoundManager.GetVolumeBGM();
        float se = SoundManager.GetVolumeSE();
        PlayerPrefs.DeleteAll();
        Load();
        SoundManager.SetVolumeBGM(bgm);
        SoundManager.SetVolumeSE(se);
        Save(true);
    }

    #endregion

    #region [ イベント ]

    /// <summary>
    /// Only the switch into pause saves; resuming does nothing here.
    /// </summary>
    void OnApplicationPause( bool iIsPause)
    {
        if (iIsPause)
        {
            Save(false);
        }

    }

    void OnApplicationQuit()
    {
        Save(false);
    }

    #endregion

    #region [ プライベート 静的関数 ]

    static void SetInt(string iKey, int iValue)                                 { PlayerPrefs.SetInt(iKey, iValue); }
    static void SetBool(string iKey, bool iValue)                               { SetInt(iKey, (iValue) ? 1 : 0); }
    static void SetFloat(string iKey, float iValue)                             { PlayerPrefs.SetFloat(iKey, iValue); }
    static void SetString(string iKey, string iValue)                           { PlayerPrefs.SetString(iKey, iValue); }

    /// <summary>
    /// These overloads only concatenate prefix and key, e.g. "Coin_" and "Count" give "Coin_Count".
    /// </summary>
    static void SetInt(string iPrefix, string iKey, int iValue)                 { SetInt(iPrefix + iKey, iValue); }
    static void SetBool(string iPrefix, string iKey, bool iValue)               { SetBool(iPrefix + iKey, iValue); }
    static void SetFloat(string iPrefix, string iKey, float iValue)             { SetFloat(iPrefix + iKey, iValue); }
    static void SetString(string iPrefix, string iKey, string iValue)           { SetString(iPrefix + iKey, iValue); }

    /// <summary>
    /// PlayerPrefs returns iDefault when the key does not exist, which is how every first-run
    /// default in Load takes effect.
    /// </summary>
    static int      GetInt(string iKey, int iDefault)                           { return PlayerPrefs.GetInt(iKey, iDefault); }
    static bool     GetBool(string iKey, bool iDefault)                         { return GetInt(iKey, (iDefault) ? 1 : 0) != 0; }
    static float    GetFloat(string iKey, float iDefault)                       { return PlayerPrefs.GetFloat(iKey, iDefault); }
    static string   GetString(string iKey, string iDefault)                     { return PlayerPrefs.GetString(iKey, iDefault); }

    static int      GetInt(string iPrefix, string iKey, int iDefault)           { return GetInt(iPrefix + iKey, iDefault); }
    static bool     GetBool(string iPrefix, string iKey, bool iDefault)         { return GetBool(iPrefix + iKey, iDefault); }
    static float    GetFloat(string iPrefix, string iKey, float iDefault)       { return GetFloat(iPrefix + iKey, iDefault); }
    static string   GetString(string iPrefix, string iKey, string iDefault)     { return GetString(iPrefix + iKey, iDefault); }

    #endregion
    #region [ 関数コールバック ]

    protected override void Initialize()
    {
        // Restores the saved state as soon as the singleton initializes.
        Load();
    }

    #endregion
}
