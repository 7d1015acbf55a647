/*
 * Shortens a bar by setting its width to a fraction of the full width and shifting it left by half
 * the lost width, so its left edge stays put. Awake records the full width and a value of 1;
 * SetValue skips unchanged values. With a full width of 200 and value 0.25, the bar is 50 wide at
 * x -75.
 */
using UnityEngine;

public class UI_Gauge : MonoBehaviour
{
  public UIButton GaugeValue;

  float mWidth;
  float mValue;

  public void SetValue(float iValue) {
    if (iValue == mValue) {
      return;
    }

    GaugeValue.transform.localPosition = GetPosition(iValue);
    GaugeValue.SetSize(mWidth * iValue, GaugeValue.height);

    mValue = iValue;
  }

  /// <summary>
  /// Right edge for a value; for the example above, -75 + 25 gives -50.
  /// </summary>
  public Vector3 GetRight(float iValue) {
    Vector3 pos = GetPosition(iValue);
    pos.x += GetWidth(iValue) * 0.5f;
    return pos;
  }

  Vector3 GetPosition() {
    return GetPosition(mValue);
  }
  Vector3 GetPosition(float iValue) {
    float width = GetWidth(iValue);
    float offset = (mWidth - width) * 0.5f;
    Vector3 pos = GaugeValue.transform.localPosition;
    pos.x = -offset;
    return pos;
  }

  float GetWidth() {
    return GetWidth(mValue);
  }
  float GetWidth(float iValue) {
    return mWidth * iValue;
  }

  void Awake() {
    mWidth = GaugeValue.width;
    mValue = 1.0f;
  }
}
