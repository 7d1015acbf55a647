using UnityEngine;


/**
 * @brief
 * スコアを数値アニメ化して表示するコンポーネント.
 * 
 * @date 2012/09/21
 */
public class NumberAnimation : MonoBehaviour
{
	/// <summary>
	/// Receives one float argument. For example, "{0:0}" shows 12.7 as 13.
	/// </summary>
	public							string		DisplayFormat			= null;			//!< @brief 表示フォーマット. C#におけるString.Formatの定義に従う.
	public							float		BaseSpeed				= 1.0f;			//!< @brief 基本速度.
															
	public							bool		UseUIString				= false;		//!< @brief UI_Stringコンポーネントを使用するかどうか.
	
	private							float		mNumber					= 0.0f;			//!< @brief 目標数値.
	private							float		mCurrentNumber			= 0.0f;			//!< @brief 現在数値.
	private							float		mDirection				= 0.0f;			//!< @brief 増加方向.
	private							float		mSpeed					= 0.0f;			//!< @brief 補正速度.
															
	private							SpriteText	mDisplay				= null;			//!< @brief スプライトテキストコンポーネント.
	private							UI_String	mUIString				= null;			//!< @brief UI文字列コンポーネント.
	
	
	
	/**
	 * @brief 表示処理が完了しているかを確認する.
	 * 
	 * @retval	true		表示完了.
	 * @retval	false		表示処理中.
	 */
	public bool IsFinish()
	{
		// Exact float equality is reached because Update clamps the current value onto the target.
		return( mCurrentNumber == mNumber );
	}
	
	
	/**
	 * @brief 表示に用いる値を設定する.
	 * @param	iValue		表示する数値.
	 * @param	IsForce		即座に書き換えるかどうか.
	 */
	public void SetValue( float iValue, bool IsForce )
	{
		//目標数値を指定数値に
		mNumber = iValue;
		
		//強制書き換えの場合
		if( IsForce == true ) {
			// A zero direction keeps Update from moving the value after a forced set.
			mDirection		= 0.0f;
			
			//現在数値が目標数値に
			mCurrentNumber	= mNumber;
			
			//文字列設定
			SetText( string.Format( DisplayFormat, mCurrentNumber ) );
		}else {
			     // An equal value leaves the direction untouched, which is harmless because
			     // IsFinish is already true.
			     if( mNumber > mCurrentNumber )		{ mDirection =  1.0f; }
			else if( mNumber < mCurrentNumber )		{ mDirection = -1.0f; }
		}
		return ;
	}
	
	
	/**
	 * @brief 文字列を設定する.
	 * @param	iString		表示文字列.
	 */
	private void SetText( string iString )
	{
		if( UseUIString == true ) {
			mUIString.SetString( iString );
		}else {
			mDisplay.Text = iString;
		}
		return ;
	}
	
	/**
	 * @brief 毎Frame更新処理.
	 */
	private void Update()
	{
		//表示を完了している場合
		if( IsFinish() == true ) {
			return ;
		}
		
		//速度情報を整理
		mSpeed = Mathf.Abs( mNumber - mCurrentNumber ) * 0.1f;
		
		//現在数値を増減
		mCurrentNumber += ( mDirection * ( BaseSpeed + mSpeed ) * Time.deltaTime );
			
		//限界値補正
		if( mDirection > 0.0f && mCurrentNumber >= mNumber ) {
			// Clamping on overshoot makes the current value equal the target exactly, which ends
			// the animation.
			mCurrentNumber = Mathf.Min( mCurrentNumber, mNumber );
		}else if( mDirection < 0.0f && mCurrentNumber <= mNumber ) {
			mCurrentNumber = Mathf.Max( mCurrentNumber, mNumber );
		}
		
		//文字列設定
		SetText( string.Format( DisplayFormat, mCurrentNumber ) );
		return ;
	}
	
	/**
	 * @brief 初期化処理.
	 */
	private void Awake()
	{
		//分類変数初期化
		mNumber			= 0.0f;
		mCurrentNumber	= 0.0f;
		mDirection		= 0.0f;
		mSpeed			= 0.0f;
		
		//コンポーネント取得
		if( UseUIString == true ) {
			// Only the component picked by UseUIString is fetched, so that flag must be set before
			// Awake.
			mUIString	= GetComponent<UI_String>();
		}else {
			mDisplay	= GetComponent<SpriteText>();
		}
		return ;
	}
}
