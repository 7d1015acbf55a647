// Stand-in for Unity (UnityEngine): Material, a colour only.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color;
		internal Renderer owner;

		internal Material(Renderer owner, Color color)
		{
			this.owner = owner;
			this.color = color;
			name = owner.gameObject.name;
		}
	}
}
