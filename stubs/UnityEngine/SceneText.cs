// Part of the engine stand-in: reads the plain scene and prefab text (one object a line, "+ TYPE
// field=value" for a component) and copies object trees for Instantiate.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class SceneText
	{
		internal static Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static List<GameObject> Build(string file, bool inScene)
		{
			List<GameObject> roots = new List<GameObject>();
			List<KeyValuePair<int, GameObject>> open = new List<KeyValuePair<int, GameObject>>();
			List<Action> binds = new List<Action>();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.TrimStart();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int indent = raw.Length - line.Length;
				List<string> tokens = Tokens(line);
				if (tokens[0] == "+")
				{
					GameObject owner = open[open.Count - 1].Value;
					Type type = FindType(tokens[1]);
					if (type == null) throw new InvalidDataException(file + ": unknown type " + tokens[1]);
					Component c = type == typeof(Transform) ? owner.transform : owner.Attach(type);
					foreach (string pair in tokens.Skip(2))
					{
						int eq = pair.IndexOf('=');
						string key = pair.Substring(0, eq), value = Unquote(pair.Substring(eq + 1));
						binds.Add(() => Set(c, key, value, roots, file));
					}
					continue;
				}
				while (open.Count > 0 && open[open.Count - 1].Key >= indent) open.RemoveAt(open.Count - 1);
				GameObject go = new GameObject(Unquote(tokens[0])) { inScene = inScene };
				if (open.Count == 0) roots.Add(go);
				else go.transform.SetParent(open[open.Count - 1].Value.transform, false);
				open.Add(new KeyValuePair<int, GameObject>(indent, go));
				foreach (string pair in tokens.Skip(1))
				{
					int eq = pair.IndexOf('=');
					string key = pair.Substring(0, eq), value = Unquote(pair.Substring(eq + 1));
					if (key == "position") go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), roots, file);
					else if (key == "rotation") go.transform.localEulerAngles = (Vector3)Convert(value, typeof(Vector3), roots, file);
					else if (key == "scale") go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), roots, file);
					else if (key == "layer") go.layer = LayerMask.NameToLayer(value);
					else if (key == "tag") go.tag = value;
					else if (key == "active") go.active = bool.Parse(value);
					else throw new InvalidDataException(file + ": unknown key " + key);
				}
			}
			foreach (Action bind in binds) bind();
			return roots;
		}

		static List<string> Tokens(string line)
		{
			List<string> tokens = new List<string>();
			string current = "";
			bool quoted = false;
			int depth = 0;
			foreach (char ch in line)
			{
				if (ch == '"') quoted = !quoted;
				if (!quoted && ch == '[') depth++;
				if (!quoted && ch == ']') depth--;
				if (ch == ' ' && !quoted && depth == 0) { if (current.Length > 0) tokens.Add(current); current = ""; }
				else current += ch;
			}
			if (current.Length > 0) tokens.Add(current);
			return tokens;
		}

		static string Unquote(string s) { return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

		static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
					foreach (Type t in a.GetTypes())
						if (t.Name == name && typeof(Object).IsAssignableFrom(t)) found = t;
			return types[name] = found;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Object).Assembly);
		}

		static void Set(object target, string key, string value, List<GameObject> roots, string file)
		{
			int dot = key.IndexOf('.');
			string name = dot < 0 ? key : key.Substring(0, dot);
			FieldInfo field = target.GetType().GetField(name, Fields);
			PropertyInfo property = field == null ? target.GetType().GetProperty(name) : null;
			if (field == null && (property == null || !property.CanWrite)) throw new InvalidDataException(file + ": " + target.GetType().Name + " has no field " + name);
			Type type = field != null ? field.FieldType : property.PropertyType;
			if (dot >= 0)
			{
				object inner = field.GetValue(target) ?? Activator.CreateInstance(type);
				Set(inner, key.Substring(dot + 1), value, roots, file);
				field.SetValue(target, inner);
			}
			else if (field != null) field.SetValue(target, Convert(value, type, roots, file));
			else property.SetValue(target, Convert(value, type, roots, file));
		}

		static object Convert(string value, Type type, List<GameObject> roots, string file)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string)) return value;
			if (type == typeof(bool)) return bool.Parse(value);
			if (type.IsEnum) return Enum.Parse(type, value);
			if (type.IsPrimitive) return System.Convert.ChangeType(value, type, inv);
			if (type.IsArray)
			{
				string[] items = value.Trim('[', ']').Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Convert(Unquote(items[i].Trim()), type.GetElementType(), roots, file), i);
				return array;
			}
			if (type.IsValueType)
			{
				float[] n = value.Split(',').Select(v => float.TryParse(v, NumberStyles.Float, inv, out float f) ? f : 0).ToArray();
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			}
			if (value.StartsWith("@"))
			{
				string path = value.Substring(1);
				Transform t = roots[0].transform;
				if (path.StartsWith("/"))
				{
					string[] parts = path.Substring(1).Split(new[] { '/' }, 2);
					t = roots.Find(r => r.name == parts[0]).transform;
					path = parts.Length > 1 ? parts[1] : "";
				}
				if (path.Length > 0) t = t.FindChild(path);
				if (t == null) throw new InvalidDataException(file + ": no object " + value);
				return type == typeof(GameObject) ? t.gameObject : type == typeof(Transform) ? t : (object)t.gameObject.GetComponent(type);
			}
			Object asset;
			// Asset references become empty objects of the named type that carry only the name (a
			// font also gets an empty material), one per distinct text. Unity would load the
			// stored asset itself.
			if (!placeholders.TryGetValue(value, out asset))
			{
				string[] parts = value.Split(new[] { ':' }, 2);
				asset = (Object)Activator.CreateInstance(FindType(parts[0]));
				asset.name = parts[1];
				if (asset is Font) ((Font)asset).material = new Material { name = parts[1] };
				placeholders[value] = asset;
			}
			return asset;
		}

		// Unity keeps every serializable class field of a script filled in.
		internal static void FillSerializable(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(Fields))
				if (Serialized(f) && f.FieldType.IsClass && f.FieldType.IsSerializable && !f.FieldType.IsArray && f.FieldType != typeof(string) && f.GetValue(c) == null && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}

		// ---- Instantiate ----

		internal static Object Copy(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			Engine.roots.Add(copy);
			if (copy.active) Engine.AwakeTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name) { inScene = true, layer = source.layer, tag = source.tag, active = source.active };
			if (parent != null) go.transform.SetParent(parent, false);
			map[source] = go;
			foreach (Component c in source.components)
				map[c] = c is Transform ? go.transform : go.Attach(c.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, Duplicate(f.GetValue(from), map));
		}

		static object Duplicate(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Duplicate(array.GetValue(i), map), i);
				return array;
			}
			if (value == null || value is string || !value.GetType().IsClass || !value.GetType().IsSerializable || value.GetType().GetConstructor(Type.EmptyTypes) == null) return value;
			object copy = Activator.CreateInstance(value.GetType());
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
