/*
 * Shows one help page: an image prefab loaded from Resources by help ID and page index, plus the
 * page's description text. SetPage always destroys the previous image first; a null help only
 * hides the text. A description of "Empty" hides the text area and moves the image down 56 units.
 */
using UnityEngine;

public class UI_HelpPage : MonoBehaviour
{
  public Transform ImageLocator;
  public GameObject TextArea;

  GameObject mImage;

  public void SetPage(Help iHelp, int iIndex) {
    if (mImage != null) {
      Destroy(mImage);
      mImage = null;
    }

    if (iHelp == null) {
      TextArea.SetActiveRecursively(false);
    } else {
      mImage = LoadImage(iHelp.ID, iIndex).gameObject;

      string description = iHelp.Pages[iIndex].Description;
      if (description == "Empty") {
        TextArea.SetActiveRecursively(false);
        Vector3 pos = mImage.transform.localPosition;
        pos.y -= 56f;
        mImage.transform.localPosition = pos;
      } else {
        TextArea.SetActiveRecursively(true);
        TextArea.GetComponentInChildren<SpriteText>().Text = description;
      }
    }
  }

  Transform LoadImage(int iID, int iIndex) {
    // The page index is zero-based but file numbers start at 1, so ID 7 with index 0 loads
    // "HelpImages/HelpImage_007_001".
    string path = string.Format("HelpImages/HelpImage_{0:000}_{1:000}", iID, iIndex + 1);

    Transform asset = (Transform)Resources.Load(path, typeof(Transform));
    Transform instance = (Transform)Instantiate(asset);
    instance.parent = ImageLocator;
    instance.localPosition = Vector3.zero;
    instance.localRotation = Quaternion.identity;
    // Keeps the prefab's own scale under the new parent.
    instance.localScale = asset.localScale;
    asset = null;

    return instance;
  }
}
