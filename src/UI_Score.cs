/*
 * Shows the coin pool count as the score, writing text only when the integer count changes; Start
 * writes the initial value.
 */
using UnityEngine;

public class UI_Score : MonoBehaviour
{
  public UI_String Score;

  int mCurrentScore;

  void Update() {
    int coin = (int)Coin.GetPoolCount();
    if (mCurrentScore != coin) {
      mCurrentScore = coin;
      Score.SetString(mCurrentScore.ToString());
    }
  }

  void Start() {
    Score.SetString(string.Format("{0:0}", (int)Coin.GetPoolCount()));
  }

  void Awake() {
    mCurrentScore = 0;
  }
}
