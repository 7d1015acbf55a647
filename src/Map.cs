/*
 * Manages the map's tower. Start creates the model through the Tower linker, and BreakUpTower
 * swaps it for the "Map/BrokenTower" prefab, parents it under the same transform and caches its
 * Animation.
 */
using UnityEngine;

public class Map : MonoBehaviour {
    public EL_ObjectLinker Tower;

    private Transform mTowerModel;
    private Animation mTowerAnimation;

    void Start ()
    {
        mTowerModel = Tower.Create();
    }

    public void BreakUpTower()
    {
        Destroy(mTowerModel.gameObject);
        string prefab               = string.Format("Map/{0}", "BrokenTower");
        Transform resourceBrokenTower       = ResourceManager.Load    <Transform>(prefab);
        Transform instanceBrokenTower       = SceneManager.Instantiate<Transform>(resourceBrokenTower,false);
        SceneManager.SetParent(instanceBrokenTower, Tower.transform);

        mTowerAnimation = instanceBrokenTower.GetComponentInChildren<Animation>();
        resourceBrokenTower = null;
    }


    public bool IsPlayTowerAnimation()
    {
        // Reads the Animation cached by BreakUpTower, so this must not be called before that.
        return mTowerAnimation.isPlaying;
    }
}
