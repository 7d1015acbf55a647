/*
 * Drives one AudioSource's volume through timed linear fades and removes its game object when a
 * non-looping clip finishes or a delayed destroy runs out. Play, Stop and SetVolume all go through
 * the three-argument SetVolume, which records a from/to pair that Update advances by
 * Time.deltaTime each frame. The level heard is master volume × the source's volume at Awake × the
 * fade level. Awake must run before any call, since it caches the AudioSource and its clip length.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Sound : MonoBehaviour
{
    private float    mMasterVolume;
    private AudioSource mAudio;
    private float    mLength;
    private float    mVolume;
    /// <summary>
    /// True only while a fade with a positive duration runs, which keeps CalculateVolume from
    /// dividing by a zero mVolumeToSeconds.
    /// </summary>
    private bool    mIsChangeVolume;
    private float    mVolumeFrom;
    private float    mVolumeTo;
    private float    mVolumeSeconds;
    private float    mVolumeToSeconds;
    private bool    mIsPlay;
    private bool    mIsStop;
    private bool    mIsDestroy;
    private float    mDestroySeconds;
    
    public float GetLength()
    {
        return mLength;
    }
    public void Play()
    {
        Play( 1.0f, 0.0f );
    }
    public void Play( float iVolume )
    {
        Play( iVolume, 0.0f );
    }
    public void Play( float iVolume, float iSeconds )
    {
        // Resetting to silence first makes the new fade start from zero rather than from wherever
        // an earlier fade left off; with zero seconds the second call jumps straight to iVolume.
        SetVolume( 0.0f, 0.0f );
        SetVolume( iVolume, iSeconds );
        mAudio.Play();
        mIsPlay = true;
    }
    public void Stop()
    {
        Stop( 0.0f );
    }
    public void Stop( float iSeconds )
    {
        // Stops playback only after the fade to zero has finished; with zero seconds the volume
        // drops and playback stops at once.
        SetVolume( 0.0f, iSeconds, true );
    }
    public void Destroy()
    {
        Destroy( 0.0f );
    }
    public void Destroy( float iSeconds )
    {
        // A second request is ignored, so the first delay stands.
        if( mIsDestroy == true )    { return; }
        mDestroySeconds = iSeconds;
        mIsDestroy = true;
    }
    public void SetMasterVolume( float iVolume )
    {
        mMasterVolume = Mathf.Clamp01( iVolume );
        UpdateVolume();
    }
    public void SetVolume( float iVolume, float iSeconds )
    {
        SetVolume( iVolume, iSeconds, false );
    }
    public void SetVolume( float iVolume, float iSeconds, bool iIsStop )
    {
        // The fade starts from the level heard right now, so an interrupted fade continues
        // smoothly: 1 s into a 2 s fade from 0 to 1 the new fade starts at 0.5.
        mVolumeFrom          = CalculateVolume();
        mVolumeTo              = Mathf.Clamp01( iVolume );
        mVolumeSeconds      = 0.0f;
        mVolumeToSeconds    = Mathf.Max( iSeconds, 0.0f );
        mIsChangeVolume        = true;
        mIsStop                = iIsStop;
        // Zero or negative durations apply the target at once instead of leaving a fade that
        // CalculateVolume would have to divide by zero.
        if( mVolumeToSeconds == 0.0f )
        {
            mVolumeFrom            = mVolumeTo;
            mIsChangeVolume        = false;
            UpdateVolume();
            if( mIsStop )
            {
                mAudio.Stop();
                mIsStop            = false;
            }
        }
    }
    private float CalculateVolume()
    {
        float    aVolume = mVolumeFrom;
        if( mIsChangeVolume == true )
        {
            // This is linear interpolation by the elapsed fraction; e.g. from 0.2 to 1.0 after 0.5
            // s of a 2 s fade gives 0.2 + 0.8 × 0.25 = 0.4.
            aVolume += ( ( mVolumeTo - mVolumeFrom ) * ( mVolumeSeconds / mVolumeToSeconds ) );
        }
        return aVolume;
    }
    private void UpdateVolume()
    {
        mAudio.volume = mMasterVolume * mVolume * CalculateVolume();
    }

    void Awake()
    {
        mMasterVolume       = 1.0f;
        mAudio              = audio;
        mLength             = mAudio.clip.length;
        mVolume             = mAudio.volume;
        mIsChangeVolume     = false;
        mVolumeFrom         = 1.0f;
        mVolumeTo           = 1.0f;
        mVolumeSeconds      = 0.0f;
        mVolumeToSeconds    = 0.0f;
        mIsPlay             = false;
        mIsStop             = false;
        mIsDestroy          = false;
        mDestroySeconds     = 0.0f;
    }
    
    void Update()
    {
        // A played non-looping clip that is no longer playing removes the object, whether it ran
        // out or Stop halted it; looping sounds are removed only through the delayed-destroy path.
        if( mIsPlay && mAudio.loop == false && mAudio.isPlaying == false )
        {
            Destroy( this.gameObject );
            return;
        }
        if( mIsDestroy && mDestroySeconds == 0.0f )
        {
            Destroy( this.gameObject );
            return;
        }
        if( mIsChangeVolume )
        {
            UpdateVolume();
            // mVolumeSeconds is clamped to mVolumeToSeconds at the end of Update, so this exact
            // comparison becomes true; UpdateVolume has already applied the full target this frame
            // before the fade is cleared.
            if( mVolumeSeconds == mVolumeToSeconds )
            {
                mVolumeFrom         = mVolumeTo;
                mVolumeTo           = 0.0f;
                mVolumeSeconds      = 0.0f;
                mVolumeToSeconds    = 0.0f;
                if( mIsStop )
                {
                    mAudio.Stop();
                    mIsStop         = false;
                }
                mIsChangeVolume     = false;
                return;
            }
        }

        mVolumeSeconds  = Mathf.Min( mVolumeSeconds + Time.deltaTime, mVolumeToSeconds );
        mDestroySeconds = Mathf.Max( mDestroySeconds - Time.deltaTime, 0.0f );
    }
}
