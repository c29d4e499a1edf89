// Stand-in for what the engine's scene and prefab files would supply: blank placeholder objects for
// the scripts' serialized fields, and Instantiate, which clones an object's whole hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The fields the engine would fill from the scene: public, not static, const, readonly,
		// [NonSerialized] or [HideInInspector].
		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (f.IsPublic && !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(HideInInspector), false))
						yield return f;
		}

		static bool IsEngineObject(Type t) { return typeof(Object).IsAssignableFrom(t); }

		// Gives each null engine-object field a blank object named after the field; an array keeps
		// its length with a blank for each null slot, and a null array becomes empty.
		internal static void Fill(Component c)
		{
			foreach (FieldInfo f in Serialized(c.GetType()))
			{
				Type type = f.FieldType;
				object value = f.GetValue(c);
				if (type.IsArray)
				{
					Type element = type.GetElementType();
					Array array = (Array)value ?? Array.CreateInstance(element, 0);
					if (IsEngineObject(element))
						for (int i = 0; i < array.Length; i++)
							if ((Object)array.GetValue(i) == null) array.SetValue(Blank(element, f.Name + "[" + i + "]", c), i);
					f.SetValue(c, array);
				}
				else if (IsEngineObject(type) && (Object)value == null)
					f.SetValue(c, Blank(type, f.Name, c));
			}
		}

		static Object Blank(Type type, string name, Component owner)
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(type))
			{
				// One of the game's behaviours that the scene already held before this one was made.
				foreach (Component held in Host.components)
					if (held.serial < owner.serial && type.IsInstanceOfType(held) && !held.destroyed && !held.go.asset) return held;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject blank = new GameObject(name, true, owner.go.asset);
				return type == typeof(GameObject) ? (Object)blank : blank.GetComponent(type);
			}
			Object o = type == typeof(Texture) ? new Texture2D() : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		// Clones the whole hierarchy of the original's object into the scene, placed at position
		// and rotation, with the scripts' fields copied and references inside the hierarchy pointed
		// at the copies; the copies are awoken at once.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject root = Clone(source, null, map, made);
			root.name = source.name + "(Clone)";
			root.tr.localPos = position;
			root.tr.localRot = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is MonoBehaviour)
					foreach (FieldInfo f in Serialized(pair.Value.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (Component copy in made)
				if (copy.go.activeInHierarchy) Host.Awake(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(source.name, source.placeholder, false);
			copy.self = source.self;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.tr.localPos = source.tr.localPos;
			copy.tr.localRot = source.tr.localRot;
			copy.tr.localScl = source.tr.localScl;
			if (parent != null)
			{
				copy.tr.parentT = parent;
				parent.children.Add(copy.tr);
			}
			map[source] = copy;
			map[source.tr] = copy.tr;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(copy);
				Host.Register(cc);
				map[c] = cc;
				made.Add(cc);
			}
			foreach (Transform child in source.tr.children.ToArray())
				Clone(child.go, copy.tr, map, made);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : value;
			}
			Array array = value as Array;
			if (array == null) return value;
			Array result = (Array)array.Clone();
			for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
			return result;
		}
	}
}
