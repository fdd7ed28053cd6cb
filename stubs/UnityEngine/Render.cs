// Stand-in for Unity's rendering, physics and asset types: Shader (knows the shaders the project
// ships), Material, textures, Graphics.Blit, Camera, Renderer, Rigidbody and AudioClip. Nothing is
// drawn: Player.Dump is the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		static string[] shipped;

		/** The shipped .shader files declare their names on their first line: Shader "Name". */
		public static Shader Find(string name)
		{
			var assembly = typeof(Shader).Assembly;
			shipped ??= assembly.GetManifestResourceNames().Where(n => n.EndsWith(".shader"))
				.Select(n => new StreamReader(assembly.GetManifestResourceStream(n)).ReadLine().Split('"')[1]).ToArray();
			return shipped.Contains(name) ? new Shader { name = name } : null;
		}

		public static int PropertyToID(string name)
		{
			if(!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float value) { this.SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int id, float value) { this.floats[id] = value; }
		public float GetFloat(string name) { return this.floats.TryGetValue(Shader.PropertyToID(name), out float v) ? v : 0f; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.pixels = new Color[width * height]; }
		public Color[] GetPixels() { return (Color[])this.pixels.Clone(); }
		public void SetPixels(Color[] colors) { this.pixels = (Color[])colors.Clone(); }
		/** Uploads the pixels to the graphics device, of which there is none. */
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
	}

	public static class Graphics
	{
		/** Draws source into destination through the material, which becomes the active target. */
		public static void Blit(Texture source, RenderTexture destination, Material material) { RenderTexture.active = destination; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;
		internal override string Describe() { return "Camera background=" + this.backgroundColor; }
	}

	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return this._material ??= new Material(null); } }
	}

	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public float maxAngularVelocity = 7f;
		public Vector3 angularVelocity;

		/** An acceleration applied over one frame, capped at maxAngularVelocity. */
		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			var v = this.angularVelocity + torque * Time.deltaTime;
			this.angularVelocity = v.magnitude > this.maxAngularVelocity ? v * (this.maxAngularVelocity / v.magnitude) : v;
		}
		internal override string Describe() { return "Rigidbody angularVelocity=" + this.angularVelocity; }
	}

	public class AudioClip : Object { }
}
