// Stand-in for Unity's UnityEngine.Renderer, SkinnedMeshRenderer, MeshRenderer, Collider, BoxCollider and ParticleSystem (the host engine is not rebuilt here).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] materials = new Material[0];
		readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
		// A unit box at the transform's position.
		public Bounds bounds { get => new Bounds(transform.position, Vector3.one); }
		public Material sharedMaterial
		{
			get => materials.Length > 0 ? materials[0] : null;
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
		public void SetPropertyBlock(MaterialPropertyBlock properties) { if (properties == null) block.Clear(); else properties.CopyTo(block); }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
		public bool updateWhenOffscreen { get; set; }
	}

	public class Collider : Component
	{
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.one);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}

	public class ParticleSystem : Component
	{
		int maxParticlesValue = 1000;
		/// <summary>How many times Play was called, and the maxParticles of the last one (the burst).</summary>
		public int playCount, lastBurst;
		public MainModule main => new MainModule(this);
		public void Play() { playCount++; lastBurst = maxParticlesValue; }

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) => this.system = system;
			public int maxParticles { get => system.maxParticlesValue; set => system.maxParticlesValue = value; }
		}
	}
}
