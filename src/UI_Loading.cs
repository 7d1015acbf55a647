/*
 * On each touch release, spawns a random enemy model as a physics toy on the loading screen. The
 * collider is replaced by a rigidbody and the model is placed in front at 300 scale. It gets a
 * random push and spin, and its meshes move to the UI_IGNORE_RAYCAST layer. It is destroyed after
 * three seconds.
 */
using UnityEngine;

public class UI_Loading : MonoBehaviour
{
  void Update() {
    EL_InputManager.Touch touch;
    if (EL_InputManager.GetTouch(out touch)) {
      if (touch.phase == TouchPhase.Ended) {
        // The integer Random.Range excludes its upper bound, so paths run from "Enemies/Enemy_01"
        // to "Enemies/Enemy_07".
        string res = string.Format("Enemies/Enemy_{0:00}", Random.Range(1, 8));
        Transform asset = ResourceManager.Load<Transform>(res);
        Transform inst = SceneManager.Instantiate<Transform>(asset, false);
        GameObject.DestroyImmediate(inst.GetComponent<MeshCollider>());
        Rigidbody rigid = inst.gameObject.AddComponent<Rigidbody>();
        SceneManager.SetParent(inst, transform);
        inst.localPosition = new Vector3(0f, 0f, -10f);
        inst.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        inst.localScale = new Vector3(300f, 300f, 1f);

        rigid.AddForce(new Vector3(Random.Range(-500f, 500f), Random.Range(-500f, 500f), 0f), ForceMode.Impulse);
        rigid.AddTorque(new Vector3(0f, Random.Range(-500f, 500f), 0f), ForceMode.Impulse);
        MeshFilter[] filters = inst.GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter filter in filters) {
          filter.gameObject.layer = (int)Game.Layer.UI_IGNORE_RAYCAST;
        }

        GameObject.Destroy(inst.gameObject, 3f);
        asset = null; // don't unload
      }
    }
  }
}
