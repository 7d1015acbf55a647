/*
 * Title scene state. It instantiates the map, sets up the camera controller if one exists, adds
 * the enemy pool and the title bits generator under the scene root, and boots the title menu,
 * yielding a frame between steps. Exit closes the menu the same way the briefing scene does, and
 * the fade-in starts the title music.
 */
using UnityEngine;
using System.Collections;

/*
 * @class	Scene_Title
 * @brief	Sceneを実際に実装する（クラス名とファイル名は一緒になっている必要がある
 *			ここに各シーンの実装を行う
 */

public class Scene_Title : Scene
{
	const	string	MENU_NAME = "Menu_Title";
	
	//override:
	//	独自初期化処理
	protected override IEnumerator SceneInitialize()
	{
		var lPath		= string.Format( ResourcePath.FORM_MAP, "Map" );
		var lResource	= ResourceManager.Load<Transform>( lPath );
		SceneManager.Instantiate( lResource );
		lResource	= null;
		yield return null;
		
		//カメラの回転
		var lCameraController = CameraController.GetInstance();
		
		// Without a CameraController, camera setup is skipped and loading continues.
		if( lCameraController != null ) {
			var lCamera = lCameraController.GetComponentInChildren<Camera>();
			lCamera.fieldOfView		= 60.0f;
			
			// The trace point is reset to its parent's origin before the fixed offset, angles and
			// zoom are applied, so those values start from a known position.
			lCameraController.GetTrace().localPosition = Vector3.zero;
			lCameraController.SetTraceOffset( new Vector3( -1.8f, 0.38f, -2.2f ) );
			lCameraController.SetAxisRotation( new Vector3( 10.0f, 122.0f, 0.0f ) );
			lCameraController.Zoom( 0.0f, 0.0f );
		}
		yield return null;
		
		//共通の敵配置作成
		lPath = string.Format( ResourcePath.FORM_OBJECT, "EnemyPool" );
		lResource	= ResourceManager.Load<Transform>( lPath );
		SceneManager.Instantiate( lResource );
		yield return null;
		
		//音符生成器の作成
		lPath = string.Format( ResourcePath.FORM_OBJECT, "TitleBitsGenerator" );
		lResource = ResourceManager.Load<Transform>( lPath );
		SceneManager.Instantiate( lResource );
		yield return null;
		
		lResource = null;
		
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
		
		// The menu's Terminate gets a frame before DestroyMenus runs.
		yield return null;
		
		//メニューを破棄する
		UI_Manager.DestroyMenus();
	}
	
	//override:
	//	割込み
	public override int Interrupt( int iParameter )
	{
		switch( iParameter ) {
		case Scene.INTERRUPT_FADE_IN_START:
			SoundManager.Play( BGM.TITLE );
			break;
		}
		
		// The base handling of LOADING_START must still run for the title scene to exit.
		return base.Interrupt( iParameter );
	}
}
