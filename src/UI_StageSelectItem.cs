/*
 * Fills one stage's labels. Call SetStageID first, then Setup to look up the Stage, then
 * UpdateStatus, which reads that Stage. Ranks lights its first GetScoreRank entries, so rank 2
 * shows Ranks[0] and Ranks[1] and hides the rest.
 */
using UnityEngine;

/// <summary>
/// ステージ選択の項目：ステージ番号、ハイスコア、スコアランクを表示する
/// </summary>
public class UI_StageSelectItem : MonoBehaviour
{
	public SpriteText StageNumber;

	public SpriteText HighScore;

	// スコアランク表示（ランク数だけ表示）
	public GameObject[] Ranks;

	// 最新ステージ表示
	public GameObject Latest;

	public UI_ScrollListItem Frame;

	private int mStageID;

	private Stage mStage;

	public void SetStageID(int iStageID)
	{
		this.mStageID = iStageID;
	}

	public int GetStageID()
	{
		return this.mStageID;
	}

	public void Setup()
	{
		this.mStage = Stages.GetStage(this.mStageID);
	}

	public void UpdateStatus(bool iIsLatest)
	{
		this.StageNumber.Text = this.mStageID.ToString();
		// N0 adds group separators in the current culture, so 1234567 shows as 1,234,567 under an
		// English culture.
		this.HighScore.Text = string.Format("{0:N0}", this.mStage.GetHighScores());
		for (int i = 0; i < this.Ranks.Length; i++)
		{
			this.Ranks[i].SetActive(i < this.mStage.GetScoreRank());
		}
		this.Latest.SetActive(iIsLatest);
	}
}
