// Stand-in for Unity's Resources (engine stand-in): prefabs are plain-text layouts, <ResourcesPath>/<path>.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, Type> componentTypes;

		internal class LayoutNode
		{
			public string file;
			public string name;
			public bool active = true;
			public Vector3 position;
			public List<KeyValuePair<Type, List<string>>> components = new List<KeyValuePair<Type, List<string>>>();
			public List<LayoutNode> children = new List<LayoutNode>();
		}

		/// <summary>A GameObject prefab (not in the scene, no life cycle) or a TextAsset; null when the file is absent.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			Object found;
			if (loaded.TryGetValue(key, out found))
				return (T)found;
			string file = Path.Combine(EngineHost.ResourcesPath, path + ".txt");
			if (!File.Exists(file))
				return null;
			// Unity also loads textures, audio and other asset types; for any T other than
			// TextAsset or a type GameObject can be assigned to, this stub caches and returns
			// null, even when the file exists.
			if (typeof(T) == typeof(TextAsset))
				found = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			else if (typeof(T).IsAssignableFrom(typeof(GameObject)))
			{
				LayoutNode root = Parse(path, File.ReadAllLines(file));
				GameObject prefab = Build(root);
				prefab.layout = root;
				found = prefab;
			}
			loaded[key] = found;
			return (T)found;
		}

		internal static void ClearCache()
		{
			loaded.Clear();
		}

		/// <summary>One object per line, a tab per depth: NAME [!] [@x,y,z] | Type key=value key="a b" | ...</summary>
		static LayoutNode Parse(string path, string[] lines)
		{
			List<LayoutNode> stack = new List<LayoutNode>();
			LayoutNode root = null;
			foreach (string line in lines)
			{
				string trimmed = line.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#"))
					continue;
				int depth = line.Length - line.TrimStart('\t').Length;
				List<List<string>> parts = Scan(trimmed);
				LayoutNode node = new LayoutNode { file = path };
				List<string> nameWords = new List<string>();
				foreach (string word in parts[0])
				{
					if (word == "!")
						node.active = false;
					else if (word.StartsWith("@"))
					{
						float[] xyz = word.Substring(1).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
						node.position = new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0f);
					}
					else
						nameWords.Add(word);
				}
				node.name = string.Join(" ", nameWords);
				foreach (List<string> part in parts.Skip(1).Where(p => p.Count > 0))
				{
					Type type = ComponentType(part[0]);
					if (type == null)
						Debug.LogError("layout " + path + ": no component type " + part[0]);
					else
						node.components.Add(new KeyValuePair<Type, List<string>>(type, part.Skip(1).ToList()));
				}
				if (depth == 0 && root == null)
					root = node;
				else if (depth == 0 || depth > stack.Count)
				{
					Debug.LogError("layout " + path + ": misplaced line " + trimmed);
					continue;
				}
				else
					stack[depth - 1].children.Add(node);
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(node);
			}
			return root;
		}

		/// <summary>Splits a line at '|' into parts of words; "quoted text" (with \" \\ \n) is one word.</summary>
		static List<List<string>> Scan(string line)
		{
			List<List<string>> parts = new List<List<string>> { new List<string>() };
			StringBuilder word = new StringBuilder();
			bool inWord = false, quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '\\' && i + 1 < line.Length)
					{
						char next = line[++i];
						word.Append(next == 'n' ? '\n' : next);
					}
					else if (c == '"')
						quoted = false;
					else
						word.Append(c);
				}
				else if (c == '"')
					quoted = inWord = true;
				else if (c == ' ' || c == '\t' || c == '|')
				{
					if (inWord)
						parts[parts.Count - 1].Add(word.ToString());
					word.Clear();
					inWord = false;
					if (c == '|')
						parts.Add(new List<string>());
				}
				else
				{
					word.Append(c);
					inWord = true;
				}
			}
			if (inWord)
				parts[parts.Count - 1].Add(word.ToString());
			return parts;
		}

		static Type ComponentType(string name)
		{
			if (componentTypes == null)
			{
				componentTypes = new Dictionary<string, Type>();
				foreach (Type t in typeof(Object).Assembly.GetTypes())
					if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && !componentTypes.ContainsKey(t.Name))
						componentTypes[t.Name] = t;
			}
			Type type;
			return componentTypes.TryGetValue(name, out type) ? type : null;
		}

		/// <summary>A new tree from a layout, not yet in the scene.</summary>
		internal static GameObject Build(LayoutNode node)
		{
			GameObject go = new GameObject(node.name, false);
			go.activeSelfField = node.active;
			go.transform.localPosition = node.position;
			foreach (KeyValuePair<Type, List<string>> entry in node.components)
			{
				Component c = entry.Key == typeof(Transform) ? go.transform : go.AddRaw(entry.Key);
				foreach (string setting in entry.Value)
					Set(c, setting, node.file);
			}
			foreach (LayoutNode child in node.children)
				Build(child).transform.Attach(go.transform);
			return go;
		}

		static void Set(Component c, string setting, string file)
		{
			int eq = setting.IndexOf('=');
			string key = eq < 0 ? setting : setting.Substring(0, eq);
			string text = eq < 0 ? "" : setting.Substring(eq + 1);
			try
			{
				FieldInfo field = c.GetType().GetField(key, BindingFlags.Public | BindingFlags.Instance);
				PropertyInfo property = c.GetType().GetProperty(key, BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					field.SetValue(c, Convert(text, field.FieldType));
				else if (property != null && property.CanWrite)
					property.SetValue(c, Convert(text, property.PropertyType));
				else
					Debug.LogError("layout " + file + ": " + c.GetType().Name + " has no field or property " + key);
			}
			catch (Exception e)
			{
				Debug.LogError("layout " + file + ": " + c.GetType().Name + "." + key + "=" + text + ": " + e.Message);
			}
		}

		/// <summary>string, numbers, bool, enums, arrays of those (comma separated).</summary>
		static object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type.IsArray)
			{
				string[] items = text.Length == 0 ? new string[0] : text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++)
					array.SetValue(Convert(items[i].Trim(), type.GetElementType()), i);
				return array;
			}
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
