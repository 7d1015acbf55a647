/*
 * Briefing scene state. Over successive frames it instantiates the map, its background and a
 * DragonParty under the scene root, places three dragons, and makes the one returned by
 * PlaceDragon(0, 1) active. It then boots the stage-select menu. On exit it terminates that menu
 * if it is still open and destroys all menus; the fade-in starts the briefing music.
 */
using UnityEngine;
using System.Collections;

public class Scene_Briefing : Scene
{
	const	string	MENU_NAME = "Menu_StageSelect";
	
	protected override IEnumerator SceneInitialize()
	{
		var lPath = string.Format( ResourcePath.FORM_MAP, "Map" );
		var lResource	= ResourceManager.Load<Transform>( lPath );
		SceneManager.Instantiate( lResource );
		// Each yield null spreads the setup over separate frames.
		yield return null;
		
		lPath = string.Format( ResourcePath.FORM_MAP, "MAP_BackGrrunod" );
		lResource = ResourceManager.Load<Transform>( lPath );
		SceneManager.Instantiate( lResource );
		lResource = null;
		yield return null;
		
		lPath	= string.Format( ResourcePath.FORM_OBJECT, "DragonParty" );
		var lDragonPartyResource	= ResourceManager.Load<DragonParty>( lPath );
		var lDragonParty			= SceneManager.Instantiate( lDragonPartyResource );
		lDragonPartyResource = null;
		yield return null;

		lDragonParty.PlaceDragon( 1, 2 );
		yield return null;
		
		lDragonParty.PlaceDragon( 2, 3 );
		yield return null;
		
		lDragonParty.SetActiveDragon( lDragonParty.PlaceDragon( 0, 1 ) );
		yield return null;
		
		UI_Manager.BootMenu( null, MENU_NAME );
		yield return null;
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	protected override IEnumerator SceneTerminate()
	{
		//メニューの取得
		var lMenu = UI_Manager.GetMenu<ELEZ_Menu>( MENU_NAME, false );
		
		//まだメニューが存在していたら破棄する
		if( lMenu != null ) {
			lMenu.Terminate();
		}
		
		// A frame passes between terminating the menu and destroying all menus.
		yield return null;
		
		//メニューを破棄する
		UI_Manager.DestroyMenus();
	}
	
	public override int Interrupt( int iParameter )
	{
		switch( iParameter ) {
		case Scene.INTERRUPT_FADE_IN_START:
			SoundManager.Play( BGM.BRIEFING );
			break;
		}
		
		// The base call is what turns LOADING_START into the exit sequence.
		return base.Interrupt( iParameter );
	}
}
