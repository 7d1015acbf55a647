/*
 * Runs the ending sequence as a coroutine that Boot starts: a screen fade, the credits menu and
 * then a return to the title scene, after which a PlayerPrefs flag is saved.
 */
using System.Collections;
using UnityEngine;

public class ThankYouForPlaying : MonoBehaviour
{
    /**********************************************************************/
    /// <summary> プロセス開始 </summary>
    /**********************************************************************/
    public void Boot()
    {
        StartCoroutine( MainProcess() );
    }

    /**********************************************************************/
    /// <summary> プロセス </summary>
    /**********************************************************************/
    private IEnumerator MainProcess()
    {
        Menu_Credits aMenuCredit
            = UI_Manager.GetMenu<Menu_Credits>( "Menu_Credits", true );

        // WaitForSeconds uses scaled time, so the time scale is reset to 1 to keep the one-second
        // waits from stalling if the game was paused or slowed.
        Time.timeScale = 1.0f;
        EL_ScreenFade.Fade( false );
        while( EL_ScreenFade.IsFading() )
        {
            yield return null;
        }

        UI_Manager.BootMenu( null, "Menu_Credits" );
        yield return new WaitForSeconds( 1.0f );

        EL_ScreenFade.Fade( true );
        yield return new WaitForSeconds( 1.0f );

        while( aMenuCredit.IsBoot() )
        {
            yield return null;
        }

        SceneManager.RequestScene( Game.Scene.TITLE, true );

        PlayerPrefs.SetInt( "ThankYouForPlaying", 1 );
        PlayerPrefs.Save();
    }
}
