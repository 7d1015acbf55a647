// Stand-in for the maker's EL framework: EL_ObjectLinker, creates its linked prefab under itself.
using UnityEngine;

public class EL_ObjectLinker : MonoBehaviour
{
	// the prefab ("@Path") that Create instantiates under this object, keeping its local pose
	public Transform Prefab;

	public Transform Create()
	{
		Transform t = (Transform)Instantiate( Prefab );
		t.name = Prefab.name;
		t.parent = transform;
		t.localPosition = Prefab.localPosition;
		t.localRotation = Prefab.localRotation;
		t.localScale = Prefab.localScale;
		return t;
	}
}
