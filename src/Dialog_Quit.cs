/*
 * Quits the application when the dialog closes with YES, then runs the base termination.
 */
using UnityEngine;

/*
 * 終了確認ダイアログクラス
 */
public class Dialog_Quit : ELEZ_Dialog
{
	// 終了処理（明示的に終了時に呼ぶこと）
	public override void Terminate()
	{
		// YESの場合は終了する
		if ( GetResult() == ( int )Select.YES )
		{
			Application.Quit();
		}

		base.Terminate();
	}
}
