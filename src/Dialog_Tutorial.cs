/*
 * Shows a tutorial message and closes on a tap. The tap counts only after the boot animation has
 * finished and a further 0.5 s has passed. Setup must come before Boot and returns false while the
 * dialog is already booted. Setup, Boot and OnBootFinish each reset the tap state.
 */
using UnityEngine;

/*
 * チュートリアルダイアログクラス
 */
public class Dialog_Tutorial : ELEZ_Menu
{
	private const float TAP_WAIT_SECONDS = 0.5f;

	/*------ メンバ定義 ------*/
	public SpriteText   Message;

	/*------ メンバー変数 ------*/
	private bool		mIsBootFinish;
	private float		mSeconds;
	private bool		mIsTouch;

	/*------ 参照メソッド ------*/
	// 初期設定
	public bool Setup( string iMessage )
	{
		// 起動済みの場合はなにもしないで返す
		if ( IsBoot() )
		{
			return false;
		}

		// メッセージを設定する
		Message.Text = iMessage;

		mIsBootFinish = false;
		mSeconds      = 0.0f;
		mIsTouch      = false;
		return true;
	}

	public override void Boot( GameObject iResumeObject )
	{
		base.Boot( iResumeObject );

		mIsBootFinish = false;
		mSeconds      = 0.0f;
		mIsTouch      = false;
	}

	/*------ 内部メソッド ------*/
	protected override void OnBootFinish()
	{
		base.OnBootFinish();

		mIsBootFinish = true;
		mSeconds      = 0.0f;
		mIsTouch      = false;
	}

	// 更新処理
	private void Update()
	{
		// 起動済みでなければ処理を行わない
		if ( !IsBoot() )
		{
			return;
		}

		// オブジェクトが除去済みであれば処理を行わない
		if ( !IsEnable() )
		{
			return;
		}

		if ( !mIsBootFinish )
		{
			return;
		}

		EL_InputManager.Touch lTouch = new EL_InputManager.Touch();
		// mSeconds grows by Game.SPF each frame until it reaches the wait; touch handling starts
		// on the frame after that.
		if ( mSeconds >= TAP_WAIT_SECONDS )
		{
			// タッチ処理
			if ( EL_InputManager.GetTouch( out lTouch ) )
			{
				if ( lTouch.phase == TouchPhase.Began )
				{
					// The close needs a Began seen after the wait, so a touch already held when
					// the wait ends does not close the dialog.
					mIsTouch = true;
				}
				else if ( ( lTouch.phase == TouchPhase.Ended ) && mIsTouch )
				{
					Terminate();
				}
			}
			else
			{
				// A frame with no touch clears the flag, so Ended closes the dialog only when a
				// Began came earlier in the same unbroken touch.
				mIsTouch = false;
			}
		}
		else
		{
			mSeconds += Game.SPF;
		}
	}
}
