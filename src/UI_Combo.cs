/*
 * Shows the combo label and its count while ComboCounter reports time left, growing both as the
 * count climbs through bands of ten and shrinking them to nothing when the combo runs out. Each
 * Update takes one of three paths: a forced view that springs both to unit scale, an active combo
 * that updates the number and rescales only on a band change, or an expired combo that shrinks
 * both and resets the number and the band. mNumberAnimation is fetched from Count in Start.
 */
using UnityEngine;
using System.Collections;

public class UI_Combo : MonoBehaviour
{
  public UIButton Combo;
  public GameObject Count;

  NumberAnimation mNumberAnimation;
  int mComboStep;
  /// <summary>
  /// Band that the last scale tween was started for; comparing against it keeps the spring tween
  /// from restarting every frame.
  /// </summary>
  int mPreComboStep;

  bool mForceView;

  /// <summary>
  /// While set, Update ignores the counter entirely and keeps both objects shown at scale 1.
  /// </summary>
  public void ForceView(bool iForceView) {
    mForceView = iForceView;
  }

  void Update() {
    if (mForceView) {
      Combo.Hide(false);
      Count.SetActiveRecursively(true);

      Hashtable ht = iTween.Hash();
      ht["time"] = 0.2f;
      ht["delay"] = 0f;
      ht["scale"] = new Vector3(1f, 1f, 1f);
      ht["easetype"] = iTween.EaseType.spring;

      iTween.ScaleTo(Combo.gameObject, ht);
      iTween.ScaleTo(Count.gameObject, ht);
      return;
    }

    if (ComboCounter.GetRemainingSeconds() > 0) {
      Combo.Hide(false);
      Count.SetActiveRecursively(true);

      int comboCount = ComboCounter.GetCount();
      mNumberAnimation.SetValue(comboCount, false);

      // Base scale 0.55 plus a bonus per band; for example a count of 25 lands in band 3 and gives
      // 0.67. A count below 1 matches no branch, so size stays 0.55 and mComboStep keeps its
      // previous value.
      float size = 0.55f;
      if (1 <= comboCount && comboCount < 10) {
        size += 0f;
        mComboStep = 1;

      } else if (10 <= comboCount && comboCount < 20) {
        size += 0.1f;
        mComboStep = 2;

      } else if (20 <= comboCount && comboCount < 30) {
        size += 0.12f;
        mComboStep = 3;

      } else if (30 <= comboCount && comboCount < 40) {
        size += 0.14f;
        mComboStep = 4;

      } else if (40 <= comboCount && comboCount < 50) {
        size += 0.16f;
        mComboStep = 5;

      } else if (50 <= comboCount && comboCount < 60) {
        size += 0.18f;
        mComboStep = 6;

      } else if (60 <= comboCount && comboCount < 70) {
        size += 0.2f;
        mComboStep = 7;

      } else if (70 <= comboCount && comboCount < 80) {
        size += 0.22f;
        mComboStep = 8;

      } else if (80 <= comboCount && comboCount < 90) {
        size += 0.24f;
        mComboStep = 9;

      } else if (90 <= comboCount && comboCount < 100) {
        size += 0.26f;
        mComboStep = 10;

      } else if (100 <= comboCount) {
        size += 0.28f;
        mComboStep = 11;
      }

      // A tween starts only when the band changes; going from 19 to 20 moves the band from 2 to 3
      // and springs both objects to 0.67.
      if (mComboStep != mPreComboStep) {
        mPreComboStep = mComboStep;

        Hashtable ht = iTween.Hash();
        ht["time"] = 0.2f;
        ht["delay"] = 0f;
        ht["scale"] = new Vector3(size, size, 1f);
        ht["easetype"] = iTween.EaseType.spring;

        iTween.ScaleTo(Combo.gameObject, ht);
        iTween.ScaleTo(Count.gameObject, ht);
      }
    } else {
      Hashtable ht = iTween.Hash();
      ht["time"] = 0.2f;
      ht["delay"] = 0f;
      ht["scale"] = new Vector3(0f, 0f, 1f);
      ht["easetype"] = iTween.EaseType.easeOutQuad;

      iTween.ScaleTo(Combo.gameObject, ht);
      iTween.ScaleTo(Count.gameObject, ht);

      mNumberAnimation.SetValue(0, true);
      // Zeroing both bands makes the next combo's first band (1) differ from the stored one, so
      // its scale tween is sure to run.
      mComboStep = 0;
      mPreComboStep = 0;
    }
  }

  void Start() {
    mNumberAnimation = Count.GetComponent<NumberAnimation>();
    mComboStep = 0;
  }
}
