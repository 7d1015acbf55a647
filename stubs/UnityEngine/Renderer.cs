// Stand-in for Unity (UnityEngine): Renderer, nothing is drawn; enabled and a material colour.
namespace UnityEngine
{
	public class Renderer : Component
	{
		// Authored: the material's first colour.
		public Color color = new Color(1f, 1f, 1f, 1f);
		public bool enabled = true;

		Material mMaterial;

		// Each renderer gets its own material, a copy never shares the prefab's one.
		public Material material
		{
			get
			{
				if (mMaterial == null || mMaterial.owner != this) mMaterial = new Material(this, mMaterial == null ? color : mMaterial.color);
				return mMaterial;
			}
		}
	}
}
