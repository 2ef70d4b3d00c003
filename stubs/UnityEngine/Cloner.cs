// Stand-in for Unity's Instantiate and serialization: clones a GameObject with children and components, copying serialized fields and pointing references inside the original at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Assembly s_Engine = typeof(Object).Assembly;
		private static Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			Component srcComponent = original as Component;
			if ((object)srcComponent != null)
				srcRoot = srcComponent.m_GameObject;
			if ((object)srcRoot == null)
			{
				// Copies every instance field by reference, serialized or not. Unity instantiates
				// an asset through serialization, so its non-serialized fields are not carried
				// over.
				Object copy = CloneAsset(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			EngineLoop.Suspend();
			GameObject root;
			try
			{
				root = CloneObject(srcRoot, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs)
					CopyComponent(p.Key, p.Value, map);
				root.name = srcRoot.name + "(Clone)";
				Transform rt = root.m_Transform;
				Transform st = srcRoot.m_Transform;
				if ((object)parent != null)
				{
					rt.m_Parent = parent;
					parent.m_Children.Add(rt);
				}
				if (position.HasValue)
				{
					rt.position = position.Value;
					rt.rotation = rotation.Value;
				}
				else if (worldSpace && (object)parent != null)
				{
					rt.position = st.position;
					rt.rotation = st.rotation;
				}
				foreach (KeyValuePair<Component, Component> p in pairs)
					EngineLoop.ComponentAdded(p.Value);
			}
			finally
			{
				EngineLoop.Resume();
			}
			if ((object)srcComponent != null)
				return map[srcComponent];
			return root;
		}

		private static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = src.m_Transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			map[src] = go;
			Transform t = go.m_Transform;
			map[src.m_Transform] = t;
			t.m_LocalPosition = src.m_Transform.m_LocalPosition;
			t.m_LocalRotation = src.m_Transform.m_LocalRotation;
			t.m_LocalScale = src.m_Transform.m_LocalScale;
			CopyFields(src.m_Transform, t, map);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				GameObject cc = CloneObject(child.m_GameObject, map, pairs);
				cc.m_Transform.m_Parent = t;
				t.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		private static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour b = src as Behaviour;
			if ((object)b != null)
				((Behaviour)dst).m_Enabled = b.m_Enabled;
			CopyFields(src, dst, map);
		}

		private static Object CloneAsset(Object original)
		{
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			for (Type t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					f.SetValue(copy, f.GetValue(original));
			copy.NewInstanceID();
			copy.m_Destroyed = false;
			return copy;
		}

		private static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] result;
			if (s_Fields.TryGetValue(type, out result))
				return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Transform) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType) && t.Assembly != s_Engine)
						continue;
					if (t.Assembly == s_Engine && !f.IsNotSerialized || IsSerialized(f))
						list.Add(f);
				}
			}
			result = list.ToArray();
			s_Fields[type] = result;
			return result;
		}

		private static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized)
				return false;
			if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null)
				return false;
			return IsSerializableType(f.FieldType, 0);
		}

		private static bool IsSerializableType(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (depth == 0 && t.IsArray && t.GetArrayRank() == 1)
				return IsSerializableType(t.GetElementType(), 1);
			if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0], 1);
			if (t.IsArray || t.IsGenericType || t.IsAbstract || t.IsInterface || t == typeof(object))
				return false;
			if (t.IsValueType && t.Assembly == s_Engine)
				return true;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map, f.DeclaringType.Assembly == s_Engine, 0));
		}

		private static object CloneValue(object v, Type type, Dictionary<Object, Object> map, bool engine, int depth)
		{
			if (v == null)
				return engine ? null : Serialization.DefaultFor(type, depth);
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return v;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					return mapped;
				return o;
			}
			Delegate d = v as Delegate;
			if (d != null)
				return RemapDelegate(d, map);
			if (depth > 7)
				return engine ? v : null;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Type et = t.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CloneValue(a.GetValue(i), et, map, engine, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v;
				IList n = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in l)
					n.Add(CloneValue(e, et, map, engine, depth + 1));
				return n;
			}
			if (t.IsValueType && t.Assembly == s_Engine && !HasReferences(t))
				return v;
			if (!engine && !t.IsSerializable)
				return null;
			if (engine && t.Assembly != s_Engine && !t.IsValueType)
				return v;
			// The copy is made from the value's runtime type, so a derived instance held in a
			// field of a base class stays derived. Unity's serializer, without SerializeReference,
			// rebuilds it as the field's declared type.
			object copy = t.IsValueType ? v : Serialization.NewInstance(t);
			if (copy == null)
				return v;
			foreach (FieldInfo f in InstanceFields(t, engine))
				f.SetValue(copy, CloneValue(f.GetValue(v), f.FieldType, map, engine || t.Assembly == s_Engine, depth + 1));
			return copy;
		}

		// Gives the serialized fields of a script that the Player built as part of a scene what Unity's loading would: no null strings, arrays, lists or serializable classes.
		internal static void Normalize(Component c)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
				if (f.DeclaringType.Assembly != s_Engine && f.GetValue(c) == null)
					f.SetValue(c, Serialization.DefaultFor(f.FieldType, 0));
		}

		private static Dictionary<Type, bool> s_HasReferences = new Dictionary<Type, bool>();

		private static bool HasReferences(Type t)
		{
			bool result;
			if (s_HasReferences.TryGetValue(t, out result))
				return result;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || f.FieldType != t && HasReferences(f.FieldType)))
					result = true;
			s_HasReferences[t] = result;
			return result;
		}

		private static List<FieldInfo> InstanceFields(Type type, bool engine)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (!f.IsLiteral && ((engine || t.Assembly == s_Engine) && !f.IsNotSerialized || IsSerialized(f)))
						list.Add(f);
			return list;
		}

		private static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Object target = part.Target as Object;
				Object mapped;
				Delegate n = part;
				if ((object)target != null && map.TryGetValue(target, out mapped))
					n = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
				result = Delegate.Combine(result, n);
			}
			return result;
		}
	}

	internal static class Serialization
	{
		internal static object NewInstance(Type t)
		{
			if (t.IsAbstract || t.IsInterface)
				return null;
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// What Unity's serializer leaves in a serialized field that held null: an empty string, array or list, or a new instance of a serializable class.
		internal static object DefaultFor(Type type, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (depth < 7 && !type.IsValueType && !typeof(Object).IsAssignableFrom(type) && type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type))
				return NewInstance(type);
			return null;
		}
	}
}
