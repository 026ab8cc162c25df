// Stand-in for UnityEngine's Material (shader, colours and textures kept by property name; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Colours and textures live in two maps keyed by property name, and the copy constructor gives
	/// the new material its own copies of both maps.
	/// </summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		public Shader shader;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;

		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			mColors = new Dictionary<string, Color>(source.mColors);
			mTextures = new Dictionary<string, Texture>(source.mTextures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string propertyName, Color color) { mColors[propertyName] = color; }
		/// <summary>White when never set.</summary>
		public Color GetColor(string propertyName) => mColors.TryGetValue(propertyName, out Color c) ? c : Color.white;
		public void SetTexture(string propertyName, Texture texture) { mTextures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) => mTextures.TryGetValue(propertyName, out Texture t) ? t : null;
	}
}
