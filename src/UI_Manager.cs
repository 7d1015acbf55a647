/*
 * Keeps a static registry of menus created under this singleton's transform and offers loaders,
 * common and quit dialogs, a loading overlay and screen coordinate helpers. Initialize must run
 * first: it sets sTransform and sMenuMap and registers the menus already present as children by
 * object name, while Start takes the UI camera. Menus come from "UIs/<name>", are instantiated as
 * children and cached by name; DestroyMenus drops the ones not booted. ResolutionAdjustment
 * stretches the root horizontally by the aspect ratio against 800×480, and CreateChild applies it
 * again for every creation.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Manager : EL_Singleton<UI_Manager>
{
  public const int DIALOG_CANCEL = 0;
  public const int DIALOG_OK = 1;
  public const int DIALOG_YES = 2;
  public const int DIALOG_NO = 3;

  const string LOADING_UI_NAME = "UI_Loading";
  const string COMMON_DIALOG_NAME = "Dialog_Common";
  const string QUIT_DIALOG_NAME = "Dialog_Quit";
  const string QUIT_MESSAGE_ID = "System_QuitMessage";

  /// <summary>
  /// Design resolution; ConvertToGame and ResolutionAdjustment both scale against it.
  /// </summary>
  public static readonly Vector2 BASED_RESOLUTION = new Vector2(800f, 480f);
  static Transform sTransform = null;
  static Camera sUICamera = null;
  /// <summary>
  /// Values may be null after GetMenu without creation, or after a failed load in BootMenu.
  /// </summary>
  static Dictionary<string, ELEZ_Menu> sMenuMap = null;
  static Transform sLoadingUI = null;
  static bool sIsQuitDialogEnable = false;

  public static void SetQuitDialogEnable(bool iIs) {
    sIsQuitDialogEnable = iIs;
  }

  public static bool IsQuitDialogEnable() {
    return sIsQuitDialogEnable;
  }

  /// <summary>
  /// Front menu is the booted, enabled menu with the smallest world z; on equal z the one met later
  /// in enumeration wins. Returns false when no menu qualifies.
  /// </summary>
  public static bool BootQuitDialog() {
    // 最前列のメニューを取得する
    ELEZ_Menu frontMenu = null;
    foreach (ELEZ_Menu menu in sMenuMap.Values) {
      if (menu == null) {
        continue;
      }
      if (!menu.IsBoot()) {
        continue;
      }
      if (!menu.IsEnable()) {
        continue;
      }

      if (frontMenu != null) {
        if (menu.transform.position.z > frontMenu.transform.position.z) {
          continue;
        }
      }
      frontMenu = menu;
    }

    if (frontMenu == null) {
      return false;
    }

    return BootQuitDialog(frontMenu.gameObject);
  }

  public static bool BootQuitDialog(GameObject iResumeObject) {
    // Off after Initialize until SetQuitDialogEnable turns it on.
    if (!sIsQuitDialogEnable) {
      return false;
    }

    string message = GameStrings.GetString(QUIT_MESSAGE_ID);
    ELEZ_Dialog menu = UI_Manager.GetMenu<ELEZ_Dialog>(QUIT_DIALOG_NAME, true);
    if (menu == null) {
      return false;
    }
    // When Setup fails, the dialog stays cached but is not booted.
    if (!menu.Setup(message, new int[] { UI_Manager.DIALOG_YES, UI_Manager.DIALOG_NO })) {
      return false;
    }
    menu.Boot(iResumeObject);
    return true;
  }

  public static bool BootCommonDialogOK(GameObject iResumeObject, string iMessage) {
    return BootCommonDialog(iResumeObject, iMessage, new int[] { UI_Manager.DIALOG_OK });
  }

  public static bool BootCommonDialogYesNo(GameObject iResumeObject, string iMessage) {
    return BootCommonDialog(iResumeObject, iMessage, new int[] { UI_Manager.DIALOG_YES, UI_Manager.DIALOG_NO });
  }

  /// <summary>
  /// Every caller shares the single cached "Dialog_Common" instance, so each call runs Setup on
  /// that same dialog.
  /// </summary>
  public static bool BootCommonDialog(GameObject iResumeObject, string iMessage, params int[] iButtons) {
    ELEZ_Dialog menu = UI_Manager.GetMenu<ELEZ_Dialog>(COMMON_DIALOG_NAME, true);
    if (menu == null) {
      return false;
    }
    if (!menu.Setup(iMessage, iButtons)) {
      return false;
    }
    menu.Boot(iResumeObject);
    return true;
  }

  /// <summary>
  /// Loads and caches the menu on first request, or fills the null entry a lookup left, and
  /// booting a menu that is already running returns false.
  /// </summary>
  public static bool BootMenu(GameObject iResumeObject, string iName) {
    if (!sMenuMap.ContainsKey(iName) || sMenuMap[iName] == null) {
      sMenuMap[iName] = UI_Manager.Load<ELEZ_Menu>(iName);
    }
    ELEZ_Menu menu = sMenuMap[iName];
    if (menu == null) {
      return false;
    }
    if (menu.IsBoot()) {
      return false;
    }

    menu.Boot(iResumeObject);

    return true;
  }

  /// <summary>
  /// Unlike BootMenu, a name already mapped to null is not loaded again, so this returns false for
  /// it.
  /// </summary>
  public static bool BootChildMenu(ELEZ_Menu iMenu, string iName) {
    if (!sMenuMap.ContainsKey(iName)) {
      sMenuMap.Add(iName, UI_Manager.Load<ELEZ_Menu>(iName));
    }
    ELEZ_Menu menu = sMenuMap[iName];
    if (menu == null) {
      return false;
    }
    if (menu.IsBoot()) {
      return false;
    }

    iMenu.BootChild(menu);

    return true;
  }

  /// <summary>
  /// Uses Resources.Load and CreateChild, so the resolution broadcast runs; the instance is not
  /// registered in sMenuMap.
  /// </summary>
  public static Transform CreateUI(string iName) {
    string name = string.Format("UIs/{0}", iName);

    Transform asset = (Transform)Resources.Load(name, typeof(Transform));
    Transform instance = CreateChild(asset);
    asset = null;

    return instance;
  }

  public static void DestroyMenus() {
    // Keys are gathered first and removed after the loop because changing a Dictionary while
    // enumerating it throws. Null entries and booted menus stay.
    string[] removeKeys = new string[sMenuMap.Count];
    int found = 0;
    foreach (KeyValuePair<string, ELEZ_Menu> kvp in sMenuMap) {
      if (kvp.Value != null) {
        if (!kvp.Value.IsBoot()) {
          // メニューを削除する
          if (kvp.Value != null) {
            GameObject.Destroy(kvp.Value.gameObject);
          }
          removeKeys[found] = kvp.Key;
          found++;
        }
      }
    }
    for (int i = 0; i < found; i++) {
      sMenuMap.Remove(removeKeys[i]);
    }
  }

  public static bool IsBetweenUI(Vector2 iPosition) {
    // UICamraから出力されているRayが、UIレイヤから飛ばしてUIレイヤとぶつかっていたらTrueを返す
    Ray ray = sUICamera.ScreenPointToRay(iPosition);
    LayerMask layerMask = Game.GetLayerMask(Game.Layer.UI);
    // True when a ray from the UI camera at this screen point hits any collider on the UI layer.
    return Physics.Raycast(ray, float.PositiveInfinity, layerMask);
  }

  /// <summary>
  /// On a 1600×960 screen, (1200, 720) becomes (400, 240) after centring, (0.25, 0.25) after
  /// dividing, and (200, 120) after scaling to 800×480.
  /// </summary>
  public static Vector2 ConvertToGame(Vector2 iRealPoint) {
    Vector2 point = iRealPoint;

    // 画面中央を原点とした座標系に変換
    point.x -= Screen.width * 0.5f;
    point.y -= Screen.height * 0.5f;

    // -0.5f 〜 0.5fの範囲に正規化
    point.x /= Screen.width;
    point.y /= Screen.height;

    // 最終的な解像度に変換
    point.x *= BASED_RESOLUTION.x;
    point.y *= BASED_RESOLUTION.y;

    return point;
  }

  /// <summary>
  /// Without creation, a missing name is still registered with null. The as cast yields null when
  /// the cached menu is of another type.
  /// </summary>
  public static T_TYPE GetMenu<T_TYPE>(string iName, bool iIsCreate) where T_TYPE : ELEZ_Menu {
    if (!sMenuMap.ContainsKey(iName)) {
      sMenuMap.Add(iName, null);
    }
    ELEZ_Menu window = sMenuMap[iName];
    if (window == null) {
      if (iIsCreate) {
        window = UI_Manager.CreateUI<T_TYPE>(iName);
        sMenuMap[iName] = window;
      }
    }
    return window as T_TYPE;
  }

  /// <summary>
  /// Only one overlay exists at a time; repeated calls do nothing until FinishLoadingUI.
  /// </summary>
  public static void StartLoadingUI() {
    if (sLoadingUI != null) {
      return;
    }

    sLoadingUI = UI_Manager.CreateUI(LOADING_UI_NAME);
  }

  public static void FinishLoadingUI() {
    if (sLoadingUI == null) {
      return;
    }

    GameObject.Destroy(sLoadingUI.gameObject);
    sLoadingUI = null;
  }

  public static void ResolutionAdjustment() {
    // 基準解像度との縦横比の差分で横方向を拡縮する
    Vector3 scale = Vector3.one;
    // A 1920×1080 screen gives 1.778 / 1.667 ≈ 1.067 as the horizontal scale, which is then
    // broadcast to every child as OnResolutionAdjustment.
    scale.x = (float)Screen.width / (float)Screen.height / (BASED_RESOLUTION.x / BASED_RESOLUTION.y);
    sTransform.localScale = scale;
    sTransform.gameObject.BroadcastMessage("OnResolutionAdjustment", scale.x, SendMessageOptions.DontRequireReceiver);
  }

  static T_TYPE Load<T_TYPE>(string iName) where T_TYPE : ELEZ_Menu {
    string name = string.Format("UIs/{0}", iName);

    Transform asset = (Transform)Resources.Load(name, typeof(Transform));
    if (asset == null) {
      Debug.LogError(string.Format("Load request menu is not found. [{0}]", iName));
      return null;
    }

    Transform instance = CreateChild(asset);
    asset = null;

    // アタッチされているコンポーネントを引数指定して返す
    return instance.GetComponent<T_TYPE>();
  }

  /// <summary>
  /// Setting parent keeps the world transform, so the prefab's local values are copied after
  /// parenting; the adjustment then runs again so the new child receives the broadcast.
  /// </summary>
  static Transform CreateChild(Transform iResource) {
    // 子として生成する
    Transform inst = (Transform)GameObject.Instantiate(iResource);
    inst.name = iResource.name;
    inst.parent = sTransform;
    inst.localPosition = iResource.localPosition;
    inst.localRotation = iResource.localRotation;
    inst.localScale = iResource.localScale;

    // ロード時に解像度に応じた拡縮をかける
    UI_Manager.ResolutionAdjustment();

    return inst;
  }

  void Start() {
    UI_Manager.sUICamera = UIManager.instance.rayCamera;
    UI_Manager.sUICamera.transparencySortMode = TransparencySortMode.Orthographic;

    UI_Manager.ResolutionAdjustment();
  }

  public static T_TYPE CreateUI<T_TYPE>(string iName) where T_TYPE : Component {
    return CreateUI<T_TYPE>(sTransform, iName);
  }

  /// <summary>
  /// Loads through ResourceManager and does not rerun ResolutionAdjustment; it passes the current
  /// root x scale to each UI_IBase component under the instance instead. Returns null when the
  /// asset is missing.
  /// </summary>
  public static T_TYPE CreateUI<T_TYPE>(Transform iParent, string iName) where T_TYPE : Component {
    string name = string.Format("UIs/{0}", iName);

    Transform asset = ResourceManager.Load<Transform>(name);
    if (asset == null) {
      Debug.LogError(string.Format("CreateUI is not found. [{0}]", iName));
      return null;
    }

    Transform instance = (Transform)GameObject.Instantiate(asset);
    instance.name = asset.name;
    instance.parent = iParent;
    instance.localPosition = asset.localPosition;
    instance.localRotation = asset.localRotation;
    instance.localScale = asset.localScale;
    asset = null;

    // ロード時に解像度に応じた拡縮をかける
    float x = sTransform.localScale.x;
    foreach (Component component in instance.GetComponentsInChildren<Component>()) {
      if (component is UI_IBase) {
        ((UI_IBase)component).OnResolutionAdjustment(x);
      }
    }

    // アタッチされているコンポーネントを引数指定して返す
    return instance.GetComponent<T_TYPE>();
  }

  /// <summary>
  /// Resets every static field, then maps existing child menus by GameObject name, so BootMenu and
  /// GetMenu find them without loading.
  /// </summary>
  protected override void Initialize() {
    sTransform = transform;
    sUICamera = null;
    sMenuMap = new Dictionary<string, ELEZ_Menu>();
    sLoadingUI = null;
    sIsQuitDialogEnable = false;

    ELEZ_Menu[] menus = transform.GetComponentsInChildren<ELEZ_Menu>();
    foreach (ELEZ_Menu menu in menus) {
      sMenuMap[menu.name] = menu;
    }
  }
}
