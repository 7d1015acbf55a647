/*
 * Hides the reward items under ItemLocator and reveals them once when the crystal opens. Setup
 * clears the opened flag and zeroes the alpha of every item renderer; Open grows and fades the
 * crystal over one second while fading the items in, and further calls do nothing until Setup runs
 * again.
 */
using UnityEngine;
using System.Collections;

public class UI_DailyCrystal : MonoBehaviour
{
  public GameObject Crystal;
  public GameObject ItemLocator;

  bool mIsOpened;

  // 初期化
  void Awake() {
    Setup();
  }

  public void Setup() {
    mIsOpened = false;

    // アイテムを見えなくしておく
    foreach (Renderer itemRenderer in ItemLocator.GetComponentsInChildren<Renderer>()) {
      // Color is a struct, so the changed copy has to be written back to the material.
      Color color = itemRenderer.material.color;
      color.a = 0f;
      itemRenderer.material.color = color;
    }
  }

  // クリスタルを開封する
  public void Open() {
    if (mIsOpened) {
      return;
    }

    // The crystal is optional; the items still fade in without it.
    if (Crystal != null) {
      Hashtable ht = iTween.Hash();
      ht.Add("scale", Vector3.one * 1.2f);
      ht.Add("time", 1f);
      ht.Add("easetype", iTween.EaseType.linear);
      iTween.ScaleTo(Crystal, ht);

      ht = iTween.Hash();
      ht.Add("alpha", 0f);
      ht.Add("time", 1f);
      ht.Add("easetype", iTween.EaseType.linear);
      iTween.FadeTo(Crystal, ht);
    }

    Hashtable itemHt = iTween.Hash();
    itemHt.Add("alpha", 1f);
    itemHt.Add("time", 1f);
    itemHt.Add("easetype", iTween.EaseType.linear);
    iTween.FadeTo(ItemLocator, itemHt);

    mIsOpened = true;
  }
}
