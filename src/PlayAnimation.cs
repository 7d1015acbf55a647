using UnityEngine;

/// <summary>
/// Guarantees an Animation component, so the null check in Start is a fallback only.
/// </summary>
[RequireComponent(typeof(Animation))]
/**
 * @file	PlayAnimation.cs
 * @brief	Animationコンポーネント制御クラス.
 * @date	2012/07/11
 **/
public class PlayAnimation : MonoBehaviour
{
	private					Animation		mAnimation		= null;				//!< @brief アニメーションコンポーネント.
	
	
	/**
     * @brief アニメーション再生處理.
     * 
     * アニメーションコンポーネント. RequireComponentに
	 * より自動追加.
     * 
     * @param	iClipName	クリップ名.
	 **/
	protected void Play( string iClipName )
	{
		// Valid only after Start has cached mAnimation.
		mAnimation.Play( iClipName );
		return ;
	}
	
	
	/**
     * @brief 汎用初期化処理.
	 **/
	void Start()
	{
		//アニメーションコンポーネク取得
		mAnimation = GetComponent<Animation>();
		
		if( mAnimation == null ) {
			//エラー出力
			Debug.LogWarning( "Animation Component is not found" );
			return;
		}
		
		return ;
	}
}
