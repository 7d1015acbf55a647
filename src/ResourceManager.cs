////////////////////////////////////////////////////////////////////////
// 
// 素材管理クラス.
// @file	ResourceManager.cs
// @date	2012/06/14
//
////////////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*
 * ゲーム内の各素材を動的にロードするクラス
 */
public class ResourceManager : EL_Singleton<ResourceManager>
{
	//登録されている素材をロード
	public static T_TYPE Load<T_TYPE>( string iPath ) where T_TYPE : Component
	{
		// Loads the asset as a Component, then returns the T_TYPE component on the same
		// GameObject, so the path can name any prefab carrying T_TYPE. The result is null when
		// nothing matches.
		Component aResource = Resources.Load( iPath, typeof( Component ) ) as Component;
		
		//キャストエラー回避
		if( aResource == null ) return null;
		
		return ( aResource.GetComponent<T_TYPE>() );
	}
	
	/**
	 * @brief
	 * リソースの解放.
	 */
	public static bool ReleaseResources( GameObject iResumeObject )
	{
		ResourceManager lManager = GetInstance();
		
		if( lManager			==	null )		{ return false; }
		if( lManager.gameObject	==	null )		{ return false; }	//オブジェクトがない
		// StartCoroutine needs an active object, so a missing or inactive manager returns false
		// and nothing is released.
		if( !lManager.gameObject.active )		{ return false; }	//非アクティブ状態
		
		lManager.StartCoroutine( lManager.ReleaseResourcesCoroutine( iResumeObject ) );
		
		return ( true );
	}
	
	
	/**
	 * @brief
	 * リソースの解放.
	 */
	private IEnumerator ReleaseResourcesCoroutine( GameObject iResumeObject )
	{
		//メモリ解放
		yield return Resources.UnloadUnusedAssets();
		// Runs only after the unload operation completes; the resume object is sent its message
		// after both steps.
		System.GC.Collect();		//ガベージコレクション実施
		
		//実行再開オブジェクトが存在する場合メッセージ送信
		if( iResumeObject != null ) {
			iResumeObject.SendMessage( "OnReleaseResources" );
		}
	}
	
	//override:
	protected override void Initialize(){}
}
