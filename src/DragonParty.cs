/*
 * Manages the three dragon slots. Initialize finds three tagged locators and makes empty slots,
 * PlaceDragon fills a slot under its locator, and Update turns a new touch into a raycast that
 * selects the dragon at the touched locator. The slots, the locators and the active dragon are
 * static. In the battle scene, selecting a dragon also swaps motions and moves a cursor that Start
 * creates.
 */
using UnityEngine;

public class DragonParty : EL_Singleton<DragonParty>
{
	private const string OBJECT_NAME = "DragonController";


	private static Transform[] sDragonLocators;
	private static DragonController[] sDragons;
	private static DragonController sActiveDragon;
    private Menu_Battle mBattleMenu;
    private Transform mActiveCursor;
    private bool mIsPause;

    public void SetPause(bool iPause) { this.mIsPause = iPause; }
    public bool IsPause() { return this.mIsPause; }
    public void SetActiveDragon(DragonController iDragon) { this.SetActiveDragon(iDragon, false); }
    /// <summary>
    /// When the motion changes, the previous dragon returns to its fever or idle loop, the new one
    /// fades to Idling001, and the cursor is placed 3 units above it. The cursor exists only if
    /// Start ran in the battle scene, which is also the only scene where Activate passes true here.
    /// </summary>
    public void SetActiveDragon(DragonController iDragon, bool iIsChangeMotion)
    {
        // 以前のドラゴン待機モーションに戻す
        if(iIsChangeMotion == true && sActiveDragon != null)
        {
            var aAnim = sActiveDragon.GetComponentInChildren<Animation>();
            string aMotionKey = ComboCounter.IsFever() ? "fever000" : "Idling000";
            aAnim.CrossFade(aMotionKey, 0.6f);
        }
        sActiveDragon = iDragon;

        if(iIsChangeMotion)
        {
            // モーション変更
            var aAnim = sActiveDragon.GetComponentInChildren<Animation>();
            aAnim.CrossFade("Idling001", 0.9f);


            this.mActiveCursor.position = sActiveDragon.transform.position + (Vector3.up * 3.0f);
        }
    }


	public DragonController GetActiveDragon() { return sActiveDragon; }


	public DragonController[] GetDragons() { return sDragons; }


	public DragonController GetDragon(Dragon.ELEMENT iElement)
	{
		for(int i = 0, n = sDragons.Length; i < n; i++)
		{
			if((sDragons[i] != null) && (sDragons[i].GetParam().Element == iElement))
			{
				return sDragons[i];
			}
		}

		return null;
	}


    /// <summary>
    /// Crossfades only when the loop is not already playing, so repeated calls do not restart it.
    /// The active dragon is skipped.
    /// </summary>
    public void UpdateIdlingAnim()
    {
		for(int i = 0, n = sDragons.Length; i < n; i++)
		{
            if(sDragons[i] != null && sDragons[i] != sActiveDragon)
            {
                var aAnim = sDragons[i].GetComponentInChildren<Animation>();
                if(aAnim == null) { continue; }


                string aMotionKey = ComboCounter.IsFever() ? "fever000" : "Idling000";
                if( aAnim.IsPlaying(aMotionKey) == false)
                {
                    aAnim.CrossFade(aMotionKey, 0.6f);
                }
            }
        }
    }


    public DragonController PlaceDragon(int iIndex, int iDragonID)
    {
        // iIndex must be 0 to 2 to match the three slots and locators.
        sDragons[iIndex] = Dragons.CreateDragon(iIndex, iDragonID);
        SceneManager.SetParent(sDragons[iIndex].transform, sDragonLocators[iIndex]);

        return sDragons[iIndex];
    }


	private void Activate(Vector3 iTouchPosition)
	{
		    Ray aRay = Camera.main.ScreenPointToRay(iTouchPosition);
		    RaycastHit aRaycastHit;
		    // Touches over the UI are ignored, and the ray only hits colliders on the
		    // dragon-locator layer.
		    if(UI_Manager.IsBetweenUI(iTouchPosition) == false && 
                Physics.Raycast(aRay, out aRaycastHit, float.PositiveInfinity, Game.GetLayerMask(Game.Layer.DRAGON_LOCATOR)) &&
                aRaycastHit.collider.gameObject.layer == (int)Game.Layer.DRAGON_LOCATOR)
		    {
			    // Tags end in a three-digit 1-based number, so DragonLocator_002 gives 2 and
			    // selects sDragons[1].
			    string aIndexStr = aRaycastHit.collider.tag.Substring("DragonLocator_".Length, 3);
			    int aIndex = 0;
			    if(int.TryParse(aIndexStr, out aIndex) == true)
			    {
                    bool isChange = (SceneManager.GetCurrentScene() == Game.Scene.BATTLE); //バトルシーンなら
				    this.SetActiveDragon(sDragons[aIndex - 1], isChange);
			    }
		    }
	}


	private Transform GetLocator(int iIndex)
	{
		// Locator tags are 1-based, so index 0 looks for DragonLocator_001.
		string aTag = string.Format("DragonLocator_{0:000}", iIndex + 1);
		return GameObject.FindGameObjectWithTag(aTag).transform;
	}


	private void Update()
	{

		// バトル中以外なら
		if(BattleManager.IsBattle() == false) { return; }

		// 一時停止中なら
		if(BattleManager.IsPause() == true) { return; }
        // このクラスでポーズ中なら
        if(this.mIsPause == true) { return; }

		// タッチ
		EL_InputManager.Touch aTouch = default(EL_InputManager.Touch);
		// Only the Began phase selects, so holding or dragging a touch does not select again each
		// frame.
		if((EL_InputManager.GetTouch(out aTouch) == true) && (aTouch.phase == TouchPhase.Began))
		{
			Activate(aTouch.position);
		}
	}


	private void Start()
	{
        if(SceneManager.GetCurrentScene() == Game.Scene.BATTLE)
        {
		    string aPath = string.Format("Objects/{0}", "ActiveCursor");
		    Transform aResource = ResourceManager.Load<Transform>(aPath);				// Resources読込
		    this.mActiveCursor = SceneManager.Instantiate(aResource);						// 生成
		    aResource = null;
        }
	}


	protected override void Initialize()
	{
		sDragonLocators = new Transform[3];
		sDragonLocators[0] = this.GetLocator(0);
		sDragonLocators[1] = this.GetLocator(1);
		sDragonLocators[2] = this.GetLocator(2);

		sDragons = new DragonController[3];

		sActiveDragon = null;
		this.mIsPause = false;
	}
}
