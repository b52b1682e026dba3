// Stand-in for Unity's assets and Resources.Load: files under the output's Resources/ folder. A .prefab is a
// plain XML GameObject tree (see README), loaded as a template outside the scene that Instantiate copies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>ReadPixels reads a blank screen.</summary>
	public class Texture2D : Texture
	{
		/// <summary>
		/// Format and mipmap are ignored here, whereas Unity uses them to build the texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		private static readonly string[] extensions = { ".prefab", ".xml", ".txt", ".png", ".wav", ".ttf" };

		private static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>The same path and type give the same object; a missing file gives null.</summary>
		public static Object Load(string path, Type type) {
			foreach (string extension in extensions) {
				string file = Path.Combine(folder, path + extension);
				if (!File.Exists(file)) {
					continue;
				}
				string key = path + extension + "|" + (type == typeof(Texture2D) ? "texture" : "");
				if (!loaded.TryGetValue(key, out Object asset)) {
					asset = read(file, extension, type == typeof(Texture2D));
					// The asset is named by the whole path given, folder included, where Unity
					// names it by its file name alone.
					asset.name = path;
					loaded[key] = asset;
				}
				if (type.IsInstanceOfType(asset)) {
					return asset;
				}
			}
			return null;
		}

		private static Object read(string file, string extension, bool asTexture) {
			switch (extension) {
			case ".prefab":
				return readPrefab(XElement.Load(file));
			case ".png":
				// A .png asked for as a texture is always 1 x 1 here, whatever the file holds,
				// where Unity gives the image's size.
				return asTexture ? (Object)new Texture2D(1, 1, TextureFormat.RGB24, false) : new Sprite();
			case ".wav":
				return new AudioClip { length = wavLength(File.ReadAllBytes(file)) };
			case ".ttf":
				return new Font();
			default:
				return new TextAsset { text = File.ReadAllText(file) };
			}
		}

		/// <summary>Seconds = size of the data chunk / byte rate of the fmt chunk.</summary>
		private static float wavLength(byte[] wav) {
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; ) {
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				int size = BitConverter.ToInt32(wav, at + 4);
				if (id == "fmt ") {
					byteRate = BitConverter.ToInt32(wav, at + 16);
				} else if (id == "data" && byteRate > 0) {
					return (float)size / byteRate;
				}
				at += 8 + size + (size % 2);
			}
			return 0f;
		}

		private static GameObject readPrefab(XElement element) {
			GameObject go = new GameObject((string)element.Attribute("name") ?? "GameObject", true);
			setMembers(go, element);
			foreach (XElement child in element.Elements()) {
				if (child.Name.LocalName == "GameObject") {
					readPrefab(child).transform.SetParent(go.transform, false);
				} else if (child.Name.LocalName == "Transform") {
					setMembers(go.transform, child);
				} else {
					setMembers(go.AddComponent(findType(child.Name.LocalName)), child);
				}
			}
			return go;
		}

		private static Type findType(string name) {
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type type in assembly.GetTypes()) {
					if (type.Name == name && typeof(Component).IsAssignableFrom(type)) {
						return type;
					}
				}
			}
			throw new InvalidOperationException("No component type " + name);
		}

		private static void setMembers(object target, XElement element) {
			foreach (XAttribute attribute in element.Attributes()) {
				string name = attribute.Name.LocalName;
				FieldInfo field = target.GetType().GetField(name);
				PropertyInfo property = field == null ? target.GetType().GetProperty(name) : null;
				if (field == null && property == null) {
					if (target is GameObject) {
						continue;
					}
					throw new InvalidOperationException("No member " + name + " on " + target.GetType().Name);
				}
				Type type = field != null ? field.FieldType : property.PropertyType;
				object value = parse(attribute.Value, type);
				if (field != null) {
					field.SetValue(target, value);
				} else {
					property.SetValue(target, value);
				}
			}
		}

		private static object parse(string text, Type type) {
			if (typeof(Object).IsAssignableFrom(type)) {
				return Load(text, type);
			}
			if (type == typeof(string)) {
				return text;
			}
			if (type.IsEnum) {
				return Enum.Parse(type, text);
			}
			if (type == typeof(Vector2) || type == typeof(Vector3)) {
				string[] parts = text.Split(',');
				float[] n = new float[3];
				for (int i = 0; i < parts.Length; i++) {
					n[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
				}
				return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n[2]);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
