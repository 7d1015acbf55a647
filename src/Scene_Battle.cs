/*
 * Battle scene state. It sets up BattleManager under the battle scene root, starts battle music
 * and play when the fade-in begins, and finishes and terminates the manager on exit. Every
 * interrupt code is also passed to Scene.Interrupt, which handles LOADING_START.
 */
using UnityEngine;
using System.Collections;

public class Scene_Battle : Scene
{
	//override:
	//	独自初期化処理
	protected override IEnumerator SceneInitialize()
	{
		//生成処理
		BattleManager.Initialize();
		
		//BattleManagerをルートに指定
		SceneManager.SetParent( BattleManager.GetInstance().transform,
								SceneManager.GetSceneRoot() );
		
		//設定処理
		yield return BattleManager.GetInstance().Prepare();
	}
	
	//override:
	//	独自終了処理
	protected override IEnumerator SceneTerminate()
	{
		// Finish and Terminate run only while an instance exists, and Terminate only after
		// Finish's result has been waited on.
		if( BattleManager.GetInstance() != null ) {
			yield return BattleManager.GetInstance().Finish();
			
			//破棄
			BattleManager.Terminate();
		}
	}
	
	//override:
	//	割込み
	public override int Interrupt( int iParameter )
	{
		switch( iParameter ) {
		case Scene.INTERRUPT_FADE_IN_START:
			SoundManager.Play( BGM.BATTLE );
			
			BattleManager.GetInstance().Begin();
			break;
			
		case Scene.INTERRUPT_FADE_OUT_FINISH:
			//遷移先がバトルの場合BGMを停止
			if( SceneManager.GetRequestScene() == Game.Scene.BATTLE ) {
				// A request for BATTLE while in BATTLE is a reload, so the music is stopped before
				// the same scene starts again.
				SoundManager.Stop( 1.0f );
			}
			break;
		}
		
		// Passing every code to the base keeps LOADING_START starting the exit sequence.
		return base.Interrupt( iParameter );
	}
}
