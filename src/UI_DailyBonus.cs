/*
 * Binds one daily bonus entry to its row, hiding the row when the entry is null. SetDailyBonus
 * fills the day text, resets the crystal through UI_DailyCrystal.Setup, then runs UpdateStatus
 * with animation. Entries whose ID is at or below the payable index are checked and their crystal
 * opened.
 */
using UnityEngine;
using System.Collections;

public class UI_DailyBonus : ELEZ_ButtonGroup
{
  public SpriteText DayText;
  public GameObject Crystal;
  public GameObject Checked;

  private DailyBonus mBonus;

  public void SetDailyBonus(DailyBonus iBonus)
  {
    mBonus = iBonus;

    if (mBonus == null) {
      gameObject.SetActiveRecursively(false);
      return;
    }

    gameObject.SetActiveRecursively(true);

    DayText.Text = mBonus.Name;

    GetComponent<UI_DailyCrystal>().Setup();

    UpdateStatus(DailyBonuses.GetPayableBonusIndex(), true);
  }

  public void UpdateStatus(int iPayableIndex) {
    UpdateStatus(iPayableIndex, false);
  }

  public void UpdateStatus(int iPayableIndex, bool iIsAnimation) {
    if (mBonus == null) {
      return;
    }

    // With a payable index of 3, IDs 1 to 3 are checked and, when animated, ID 4 pulses.
    bool isChecked = (mBonus.ID <= iPayableIndex);
    Checked.SetActiveRecursively(isChecked);

    UI_DailyCrystal crystal = GetComponent<UI_DailyCrystal>();
    if (isChecked) {
      crystal.Open();
      return;
    }

    if (iIsAnimation) {
      // The pulse uses a ping-pong loop with no end; the overload without animation never starts
      // it.
      if (mBonus.ID - 1 == iPayableIndex) {
        Hashtable ht = iTween.Hash();
        ht.Add("scale", new Vector3(1.2f, 1.2f, 1f));
        ht.Add("time", 0.5f);
        ht.Add("easetype", iTween.EaseType.easeInSine);
        ht.Add("looptype", iTween.LoopType.pingPong);
        iTween.ScaleTo(crystal.Crystal, ht);
      }
    }
  }

  protected override void Awake() {
    base.Awake();
    // A null bonus turns UpdateStatus into a no-op until SetDailyBonus supplies one.
    mBonus = null;
  }
}
