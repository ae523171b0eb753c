// Stand-in for Unity's asset types: Sprite, Texture, Material, Mesh, AnimationClip, MaterialPropertyBlock, ScriptableObject (the host engine is not rebuilt here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		/// <summary>
		/// Unity's Sprite has no public constructor; here a sprite is made from a name alone.
		/// </summary>
		public Sprite(string name) => this.name = name;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object { }

	public class Mesh : Object { }

	public class AnimationClip : Object { }

	public sealed class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void Clear() => textures.Clear();
		public void SetTexture(string name, Texture value) => textures[name] = value;
		internal void CopyTo(MaterialPropertyBlock other)
		{
			other.textures.Clear();
			foreach (KeyValuePair<string, Texture> p in textures) other.textures[p.Key] = p.Value;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			UnityHost.Send(o, "Awake");
			UnityHost.Send(o, "OnEnable");
			return o;
		}
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { }
		public AnimationClip this[string name]
		{
			get => clips.TryGetValue(name, out AnimationClip c) ? c : null;
			set => clips[name] = value;
		}
		internal override Object CloneAsset()
		{
			AnimatorOverrideController c = (AnimatorOverrideController)base.CloneAsset();
			c.clips = new Dictionary<string, AnimationClip>(clips);
			return c;
		}
	}
}
