// Stand-in for the Unity engine (not the engine): what Object.Instantiate does with a game object:
// a deep copy of its tree with every component, copying the fields the engine would serialize
// (public and [SerializeField] ones), references into the copied tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate is imitated by copying fields through reflection rather than by serializing: a
    /// [Serializable] class value is rebuilt from its runtime type, so a subclass held in a
    /// base-typed field stays a subclass in the copy, while Unity, going by the declared type,
    /// gives the base class.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags kDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Nested [Serializable] classes stop being copied at depth 7 and are left null, while
        /// Unity's serializer allows a depth of 10.
        /// </summary>
        const int kMaxDepth = 7;

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp == null) return original.CloneAsset();
            if ((object)srcGo == null) srcGo = srcComp.gameObject;

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CloneTree(srcGo, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs) CopyComponent(pair.Key, pair.Value, map);

            Transform root = copy.m_kTransform;
            Transform srcRoot = srcGo.m_kTransform;
            if ((object)parent != null)
            {
                root.m_kParent = parent;
                parent.m_kChildren.Add(root);
            }
            else
            {
                root.m_vLocalPosition = srcRoot.position;
                root.m_qLocalRotation = srcRoot.rotation;
            }
            if (setPose)
            {
                root.position = position;
                root.rotation = rotation;
            }
            copy.name = srcGo.name + "(Clone)";
            Lifecycle.ActivateTree(copy);
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_bActiveSelf = src.m_bActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            dst.hideFlags = src.hideFlags;
            map[src] = dst;
            Transform st = src.m_kTransform;
            Transform dt = dst.m_kTransform;
            map[st] = dt;
            dt.m_vLocalPosition = st.m_vLocalPosition;
            dt.m_qLocalRotation = st.m_qLocalRotation;
            dt.m_vLocalScale = st.m_vLocalScale;
            if ((object)parent != null)
            {
                dt.m_kParent = parent;
                parent.m_kChildren.Add(dt);
            }
            foreach (Component c in src.m_kComponents)
            {
                if (c.m_bDestroyed || c is Transform) continue;
                Component nc = dst.AttachComponent(c.GetType(), false);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.m_kChildren) CloneTree(child.m_kGameObject, dt, map, pairs);
            return dst;
        }

        static bool IsBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            Behaviour sb = src as Behaviour;
            if ((object)sb != null) ((Behaviour)dst).m_bEnabled = sb.m_bEnabled;
            Assembly engine = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && !IsBase(t); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(kDeclared))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) continue;
                    object value = f.GetValue(src);
                    if (engineType)
                    {
                        f.SetValue(dst, CopyEngineValue(value, map));
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object copied;
                    if (TryCopy(f.FieldType, value, map, 0, out copied)) f.SetValue(dst, copied);
                }
            }
            dst.AfterClone(src);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value != null && map.TryGetValue(value, out mapped)) return mapped;
            return value;
        }

        // The stand-in's own components: everything copied, lists and arrays as new lists and arrays.
        static object CopyEngineValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object) return Remap(value, map);
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                return Activator.CreateInstance(type, value);
            }
            return value;
        }

        static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        }

        // The engine's serialization rules, plainly: values, engine objects (remapped), arrays and
        // lists of those, and [Serializable] classes copied field by field.
        static bool TryCopy(Type declared, object value, Dictionary<object, object> map, int depth, out object copied)
        {
            copied = null;
            if (IsPlain(declared))
            {
                copied = value;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(declared))
            {
                copied = Remap(value, map);
                return true;
            }
            if (declared.IsValueType)
            {
                if (declared.Namespace != "UnityEngine" && !declared.IsSerializable) return false;
                copied = value;
                return true;
            }
            if (declared.IsArray)
            {
                Type element = declared.GetElementType();
                // A one-rank array of arrays or of lists passes CanCopy, since those types count
                // as serializable classes, so jagged arrays and nested lists are copied here,
                // though Unity's serializer does not serialize nested containers.
                if (declared.GetArrayRank() != 1 || !CanCopy(element)) return false;
                if (value == null) return true;
                Array src = (Array)value;
                Array dst = Array.CreateInstance(element, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object item;
                    TryCopy(element, src.GetValue(i), map, depth + 1, out item);
                    dst.SetValue(item, i);
                }
                copied = dst;
                return true;
            }
            if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = declared.GetGenericArguments()[0];
                if (!CanCopy(element)) return false;
                if (value == null) return true;
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(declared);
                foreach (object o in src)
                {
                    object item;
                    TryCopy(element, o, map, depth + 1, out item);
                    dst.Add(item);
                }
                copied = dst;
                return true;
            }
            if (declared.IsClass && declared.IsSerializable && !typeof(Delegate).IsAssignableFrom(declared) && !declared.IsAbstract)
            {
                // A null [Serializable] class field stays null in the copy, whereas Unity's
                // serializer fills such a field with a new instance.
                if (value == null || depth >= kMaxDepth) return true;
                object dst = NewInstance(value.GetType());
                for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(kDeclared))
                    {
                        if (f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        object item;
                        if (TryCopy(f.FieldType, f.GetValue(value), map, depth + 1, out item)) f.SetValue(dst, item);
                    }
                }
                copied = dst;
                return true;
            }
            if (declared.Namespace == "UnityEngine" && declared.IsClass)
            {
                // engine value classes (AnimationCurve, ...) are shared
                copied = value;
                // Unity instead gives the copy its own instance of these values.
                return true;
            }
            return false;
        }

        static bool CanCopy(Type element)
        {
            if (IsPlain(element) || typeof(Object).IsAssignableFrom(element)) return true;
            if (element.IsValueType) return element.Namespace == "UnityEngine" || element.IsSerializable;
            return element.IsClass && element.IsSerializable && !element.IsAbstract;
        }

        static object NewInstance(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
