using UnityEngine;

/// <summary>
/// デバッグレンダー。
/// </summary>
public class Menu_DebugRender : ELEZ_Menu
{
	/// <summary>
	/// 更新フレーム間隔。
	/// </summary>
	public int UpdateFrameSpan;

	/// <summary>
	/// 設定上のFPS。
	/// </summary>
	public SpriteText FPSDefine;

	/// <summary>
	/// 実FPS。
	/// </summary>
	public SpriteText FPSReal;

	/// <summary>
	/// 経過フレーム数。
	/// </summary>
	private int mFrameCount;

	/// <summary>
	/// 最終更新時刻。
	/// </summary>
	private float mLastUpdateTime;

	protected override void Awake()
	{
		base.Awake();
		mFrameCount = 0;
		mLastUpdateTime = 0;
		// The target rate shown is always 30 FPS, written as 1/30 seconds per frame.
		FPSDefine.Text = GetFPSString(Game.SPF);
	}

	private void Update()
	{
		// Clamped to at least 1 so the average below never divides by zero.
		UpdateFrameSpan = Mathf.Max(UpdateFrameSpan, 1);
		if (mFrameCount >= UpdateFrameSpan)
		{
			UpdateStatus();
			// フレームカウントをリセットする。
			mFrameCount = 0;
		}
		mFrameCount++;
	}

	/// <summary>
	/// スタータス表示を更新する。
	/// </summary>
	private void UpdateStatus()
	{
		float aRealtimeSinceStartup = Time.realtimeSinceStartup;
		// Real time over the last UpdateFrameSpan frames, unaffected by timeScale; e.g. 0.5 s over
		// 15 frames shows 30.00. The first reading counts from startup because mLastUpdateTime
		// starts at 0.
		float aSPF = aRealtimeSinceStartup - mLastUpdateTime;
		FPSReal.Text = GetFPSString(aSPF / UpdateFrameSpan);
		mLastUpdateTime = aRealtimeSinceStartup;
	}

	/// <summary>
	/// 更新間隔からFPS文字列を取得する。
	/// </summary>
	/// <param name="iSPF">SPF</param>
	/// <returns>FPS文字列</returns>
	private string GetFPSString(float iSPF)
	{
		return string.Format("{0:00.00}", 1.0f / iSPF);
	}

}
