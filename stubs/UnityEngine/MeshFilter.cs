// Stand-in for Unity (UnityEngine): MeshFilter, marks an object that holds a mesh (no mesh data).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
	}
}
