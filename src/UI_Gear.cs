/*
 * Runs the gear animation only while the party's active dragon has this gear's element. Update
 * reacts only when that element changes, setting the speed to 1 on a match or 0 otherwise, which
 * freezes the clip on its current frame instead of stopping it.
 */
using UnityEngine;

public class UI_Gear : MonoBehaviour
{
  public Dragon.ELEMENT Element;
  public string AnimName;

  Animation mGearAnim;
  Dragon.ELEMENT mActiveElement;

  void Update() {
    if (mGearAnim == null) {
      return;
    }
    if (DragonParty.GetInstance() == null) {
      return;
    }

    DragonController dragon = DragonParty.GetInstance().GetActiveDragon();
    if (dragon != null) {
      if (mActiveElement != dragon.GetParam().Element) {
        mActiveElement = dragon.GetParam().Element;
        if (mActiveElement == Element) {
          mGearAnim.Play(AnimName);
          mGearAnim[AnimName].speed = 1f;
        } else {
          mGearAnim[AnimName].speed = 0f;
        }
      }
    }
  }

  void Start() {
    mGearAnim = GetComponentInChildren<Animation>();
  }
}
