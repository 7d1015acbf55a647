/*
 * Plays background music and sound effects by loading numbered prefabs from Resources and
 * parenting each instance under a BGM or SE container made at initialisation. At most one BGM is
 * tracked as current. Stopping it gives the old Sound a fade-out and a delayed destroy and forgets
 * it at once, so a new track can start while the old one fades. Effects are fire-and-forget and
 * schedule their own removal. Each group's master volume is its stored volume, or zero when the
 * group is switched off, and changing either pushes the value to every Sound under that group's
 * container.
 */
using UnityEngine;

public class SoundManager : EL_Singleton<SoundManager>
{
    /// <summary>
    /// {0:000} pads the ID to at least three digits: 7 gives Sounds/BGM_007, while 1234 stays
    /// Sounds/BGM_1234.
    /// </summary>
    private const    string    RESOURCE_PATH_FORMAT_BGM = "Sounds/BGM_{0:000}";
    private const    string    RESOURCE_PATH_FORMAT_SE    = "Sounds/SE_{0:000}";

    private static bool        sIsBGM;
    private static float    sVolumeBGM        = 1.0f;
    private static bool        sIsSE;
    private static float    sVolumeSE         = 1.0f;
    private static Transform sBGMs;
    private static Transform sSEs;

    /// <summary>
    /// BGM.NONE means nothing is current; Play and CrossFade compare against this to skip a request
    /// for the track already chosen.
    /// </summary>
    private static BGM        sCurrentBGM;
    private static Sound    sCurrentBGMSound;

    /***********************************************************************/
    /// <summary> 初期化処理 </summary>
    /***********************************************************************/
    protected override void Initialize()
    {
        sIsBGM          = true;
        sIsSE            = true;
        sVolumeBGM      = 1.0f;
        sVolumeSE        = 1.0f;
        
        // The containers keep instances grouped, so group-wide volume changes and IsPlayingBGM can
        // find them by walking the children.
        sBGMs             = new GameObject().transform;
        sSEs            = new GameObject().transform;
        
        sCurrentBGM        = BGM.NONE;
        sCurrentBGMSound= null;

        sBGMs.name      = "BGM";
        sSEs.name       = "SE";

        sBGMs.parent    = transform;
        sSEs.parent        = transform;
    }
    
    /***********************************************************************/
    /// <summary> サウンドが有効かどうか </summary>
    /***********************************************************************/
    public static bool IsBGM()
    {
        return sIsBGM;
    }
    public static void SetIsBGM( bool iIs )
    {
        sIsBGM = iIs;
        UpdateMasterVolumeBGM();
    }

    /***********************************************************************/
    /// <summary> 効果音が有効かどうか </summary>
    /***********************************************************************/
    public static bool IsSE()
    {
        return sIsSE;
    }
    public static void SetIsSE( bool iIs )
    {
        sIsSE = iIs;
        UpdateMasterVolumeSE();
    }

    /***********************************************************************/
    /// <summary> サウンドの音量 </summary>
    /***********************************************************************/
    public static float GetVolumeBGM()
    {
        return sVolumeBGM;
    }
    public static void SetVolumeBGM( float iVolume )
    {
        sVolumeBGM = Mathf.Clamp01( iVolume );
        UpdateMasterVolumeBGM();
    }
    public static float GetVolumeSE()
    {
        return sVolumeSE;
    }
    public static void SetVolumeSE( float iVolume )
    {
        sVolumeSE = Mathf.Clamp01( iVolume );
        UpdateMasterVolumeSE();
    }
    public static float GetMasterVolumeBGM()
    {
        // Switching a group off reports zero without losing the stored volume, so switching it
        // back on restores the previous level.
        return sIsBGM ? sVolumeBGM : 0.0f;
    }
    public static float GetMasterVolumeSE()
    {
        return sIsSE ? sVolumeSE : 0.0f;
    }

    /***********************************************************************/
    /// <summary> サウンドを再生中かどうか </summary>
    /***********************************************************************/
    public static bool IsPlayingBGM()
    {
        // This counts every child, including tracks still fading out after Stop, so it can be true
        // while sCurrentBGM is NONE.
        return sBGMs.childCount > 0;
    }

    /***********************************************************************/
    /// <summary>
    ///  BGMを再生します
    ///  iSecondsを指定すると、新しいBGMをフェードインさせます。
    /// </summary>
    /***********************************************************************/
    public static void Play( BGM iBGM )
    {
        Play( iBGM, 0.0f );
    }
    public static void Play( BGM iBGM, float iSeconds )
    {
        // Asking for the current track again does nothing; it neither restarts the track nor
        // changes its fade.
        if( iBGM == sCurrentBGM )   { return; }

        // The old track is stopped even if the new one then fails to load, which leaves no current
        // BGM.
        Stop();
        sCurrentBGMSound    = Load( sBGMs, GetResourcePath( iBGM ) );
        if( sCurrentBGMSound == null )    { return; }

        sCurrentBGMSound.SetMasterVolume( GetMasterVolumeBGM() );
        // Playback starts at fade level 1.0; the group volume arrives through SetMasterVolume
        // instead, and iSeconds fades in from silence.
        sCurrentBGMSound.Play( 1.0f, iSeconds );
        sCurrentBGM = iBGM;
    }
    
    /***********************************************************************/
    /// <summary>
    ///  BGMを停止します
    ///  iSecondsを指定すると、再生中のBGMをフェードアウトさせます。
    /// </summary>
    /***********************************************************************/
    public static void Stop()
    {
        Stop( 0.0f );
    }
    public static void Stop( float iSeconds )
    {
        if( sCurrentBGMSound != null )
        {
            // Stop fades to zero over iSeconds and Destroy removes the object after the same
            // delay; clearing the reference right away means a following Play leaves this fade-out
            // running.
            sCurrentBGMSound.Stop( iSeconds );
            sCurrentBGMSound.Destroy( iSeconds );
            sCurrentBGMSound    = null;
        }

        sCurrentBGM           = BGM.NONE;
    }

    /***********************************************************************/
    /// <summary>
    ///  BGMをクロスフェードします。
    /// </summary>
    /***********************************************************************/
    public static void CrossFade( BGM iBGM, float iSeconds )
    {
        if( iBGM == sCurrentBGM )   { return; }

        // Stop has already cleared sCurrentBGMSound, so the Stop inside Play finds nothing, and
        // the old track keeps fading while the new one fades in over the same time. Crossfading to
        // BGM.NONE only fades out, because Play then sees NONE as current.
        Stop( iSeconds );
        Play( iBGM, iSeconds );
    }

    /***********************************************************************/
    /// <summary>
    ///  効果音を再生します。
    /// </summary>
    /***********************************************************************/
    public static void Play( SE iSE )
    {
        Sound aSound    = Load( sSEs, GetResourcePath( iSE ) );
        if( aSound == null )    { return; }

        aSound.SetMasterVolume( GetMasterVolumeSE() );
        aSound.Play();
        // The effect is destroyed once its clip length has passed; if the clip does not loop,
        // Sound.Update also removes it when playback ends, whichever comes first.
        aSound.Destroy( aSound.GetLength() );
    }

    /***********************************************************************/
    /// <summary> マスターボリューム更新（BGM） </summary>
    /***********************************************************************/
    private static void UpdateMasterVolumeBGM()
    {
        UpdateMasterVolume( sBGMs, GetMasterVolumeBGM() );
    }

    /***********************************************************************/
    /// <summary> マスターボリューム更新（SE） </summary>
    /***********************************************************************/
    private static void UpdateMasterVolumeSE()
    {
        UpdateMasterVolume( sSEs, GetMasterVolumeSE() );
    }
    
    /***********************************************************************/
    /// <summary> マスターボリューム更新 </summary>
    /***********************************************************************/
    private static void UpdateMasterVolume( Transform iSounds, float iVolume )
    {
        Sound[] aSounds    = iSounds.GetComponentsInChildren<Sound>();
        foreach( Sound aSound in aSounds )
        {
            aSound.SetMasterVolume( iVolume );
        }
    }

    /***********************************************************************/
    /// <summary> サウンド生成 </summary>
    /***********************************************************************/
    private static Sound Load( Transform iParent, string iResourcePath )
    {
        // This returns null when no prefab with a Transform exists at the path, and callers then
        // skip playback.
        Transform aPrefab    = GetResource<Transform>( iResourcePath );
        if( aPrefab == null )    { return null; }

        Transform aTransform= (Transform)GameObject.Instantiate( aPrefab );
        aTransform.parent   = iParent;

        aPrefab             = null;
        Sound aSound        = aTransform.GetComponent<Sound>();
        if( aSound == null )
        {
            // A prefab without a Sound gets one added; Sound requires an AudioSource, so Unity
            // adds that too when it is missing.
            aSound          = aTransform.gameObject.AddComponent<Sound>();
        }
        return aSound;
    }

    /***********************************************************************/
    /// <summary> リソース読み込み </summary>
    /***********************************************************************/
    private static T_TYPE GetResource<T_TYPE>( string iResourcePath ) where T_TYPE : Component
    {
        return (T_TYPE)Resources.Load( iResourcePath, typeof(T_TYPE) );
    }

    /***********************************************************************/
    /// <summary> リソースのパスをBGM番号から取得 </summary>
    /***********************************************************************/
    private static string GetResourcePath( BGM iBGM )
    {
        return string.Format( RESOURCE_PATH_FORMAT_BGM, (int)iBGM );
    }

    /***********************************************************************/
    /// <summary> リソースのパスをSE番号から取得 </summary>
    /***********************************************************************/
    private static string GetResourcePath( SE iSE )
    {
        return string.Format( RESOURCE_PATH_FORMAT_SE, (int)iSE );
    }
}
