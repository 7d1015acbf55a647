/*
 * Moves BitsIcon up a vertical track as the fever gauge fills and swaps animations and a star
 * effect when fever starts or ends. LateUpdate detects transitions by comparing mIsFever with
 * ComboCounter.IsFever. It then takes a rate from the remaining fever seconds during fever, or
 * from CalcFeverRate otherwise, and eases the icon toward that point between the track ends. Start
 * computes those ends from the heights of this button and the icon.
 */
using UnityEngine;

public class UI_FeverIcon : MonoBehaviour
{
  public UIButton BitsIcon;
  public UIButton FeverIcon;
  public Animation FeverIconAnimation;

  Vector3 mMaxPosition;
  Vector3 mMinPosition;
  bool mIsFever;
  Transform mEff;

  void LateUpdate() {
    float rate = 0f;

    if (mIsFever != ComboCounter.IsFever()) {
      mIsFever = ComboCounter.IsFever();
      if (mIsFever) {

        // フィーバーアニメーション
        FeverIconAnimation.Play("UI_FeverIcon_Fever");

        // フィーバーエフェクト
        if (mEff == null) {
          // Unity compares a destroyed object equal to null, so the star effect is created again
          // at the next fever after being destroyed.
          mEff = UI_Manager.CreateUI("Effect_FeverStar");
          SceneManager.SetParent(mEff, BitsIcon.transform);
        }

      } else {

        // 星エフェクト削除
        if (mEff != null) {
          GameObject.Destroy(mEff.gameObject);
        }

        FeverIconAnimation.Play("UI_FeverIcon_Shake");
      }
    }

    if (mIsFever) {
      // Twenty seconds left gives 0.5, halfway up the track; Lerp clamps its factor to 0..1, so
      // more than 40 seconds still holds the icon at the top.
      rate = ComboCounter.GetFeverSeconds() / 40f;
    } else {
      rate = ComboCounter.CalcFeverRate();
      // With no appearance count yet the rate is NaN; the icon then stays at the bottom.
      if (float.IsNaN(rate)) {
        rate = 0f;
      }

      // フィーバー時以外でゲージの進捗具合でアニメのスピードを変える
      if (rate >= 0.5f) {
        FeverIconAnimation["UI_FeverIcon_Shake"].speed = rate;
      } else {
        FeverIconAnimation["UI_FeverIcon_Shake"].speed = 0f;
      }
    }

    // 位置移動
    Vector3 pos = Vector3.Lerp(mMinPosition, mMaxPosition, rate);
    // A fresh zero velocity is passed each frame, so SmoothDamp carries no velocity between
    // frames; the smooth time is eight frame durations.
    Vector3 cVel = Vector3.zero;
    Vector3 newPos = Vector3.SmoothDamp(
        BitsIcon.transform.localPosition,
        pos,
        ref cVel,
        8f * Time.deltaTime);

    if (newPos != BitsIcon.transform.localPosition) {
      BitsIcon.transform.localPosition = newPos;
    }
  }

  void Start() {
    // Track ends keep the icon's edge flush with this button's edge; with a button height of 200
    // and an icon of 40, max y is 80 and min y is -80.
    mMaxPosition.y = GetComponent<UIButton>().height * 0.5f + BitsIcon.height * -0.5f;
    mMinPosition.y = GetComponent<UIButton>().height * -0.5f + BitsIcon.height * 0.5f;

    // フィーバーアイコン表示位置調整
    Vector3 pos = FeverIcon.transform.localPosition;
    pos.y = GetComponent<UIButton>().height * 0.5f + FeverIcon.height * -0.5f;
    // The fever icon sits 33 units above the top-aligned position.
    pos.y += 33f;
    FeverIcon.transform.localPosition = pos;

    FeverIconAnimation.Play("UI_FeverIcon_Shake");
    FeverIconAnimation["UI_FeverIcon_Shake"].speed = 0f;
  }

  void Awake() {
    mIsFever = false;
    mMaxPosition = Vector3.zero;
    mMinPosition = Vector3.zero;
  }
}
