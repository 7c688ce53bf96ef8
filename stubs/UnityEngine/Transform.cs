// Stand-in for the Unity engine (not the engine): Transform, the place of an object in the tree.
// It keeps local position, rotation and scale; world values are worked out through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_kParent;
        internal readonly List<Transform> m_kChildren = new List<Transform>();
        internal Vector3 m_vLocalPosition = Vector3.zero;
        internal Quaternion m_qLocalRotation = Quaternion.identity;
        internal Vector3 m_vLocalScale = Vector3.one;

        public bool hasChanged = true;

        // ---- local values ----

        public Vector3 localPosition
        {
            get { return m_vLocalPosition; }
            set { m_vLocalPosition = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return m_qLocalRotation; }
            set { m_qLocalRotation = value; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return m_vLocalScale; }
            set { m_vLocalScale = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_qLocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // ---- world values ----

        public Vector3 position
        {
            get { return (object)m_kParent == null ? m_vLocalPosition : m_kParent.TransformPoint(m_vLocalPosition); }
            set { localPosition = (object)m_kParent == null ? value : m_kParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_kParent == null ? m_qLocalRotation : m_kParent.rotation * m_qLocalRotation; }
            set { localRotation = (object)m_kParent == null ? value : Quaternion.Inverse(m_kParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return (object)m_kParent == null ? m_vLocalScale : Vector3.Scale(m_kParent.lossyScale, m_vLocalScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_vLocalPosition, m_qLocalRotation, m_vLocalScale);
                return (object)m_kParent == null ? local : m_kParent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        // ---- points and directions ----

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = m_qLocalRotation * Vector3.Scale(m_vLocalScale, position) + m_vLocalPosition;
            return (object)m_kParent == null ? p : m_kParent.TransformPoint(p);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = (object)m_kParent == null ? position : m_kParent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_qLocalRotation) * (p - m_vLocalPosition);
            return new Vector3(SafeDivide(p.x, m_vLocalScale.x), SafeDivide(p.y, m_vLocalScale.y), SafeDivide(p.z, m_vLocalScale.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

        static float SafeDivide(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
        public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

        // ---- moving ----

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position += translation;
            else position += TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            if ((object)relativeTo != null) position += relativeTo.TransformDirection(translation);
            else position += translation;
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = m_qLocalRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = m_qLocalRotation * q;
            else rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude < 1E-10f) return;
            rotation = Quaternion.LookRotation(dir, worldUp);
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_kParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_kParent != null) t = t.m_kParent;
                return t;
            }
        }

        public int childCount { get { return m_kChildren.Count; } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == (object)m_kParent) return;
            for (Transform t = parent; (object)t != null; t = t.m_kParent)
            {
                if ((object)t == (object)this)
                {
                    Debug.LogError("Can't make a transform a child of itself or of one of its children.");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = m_kGameObject.activeInHierarchy;
            if ((object)m_kParent != null) m_kParent.m_kChildren.Remove(this);
            m_kParent = parent;
            if ((object)parent != null) parent.m_kChildren.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                if ((object)parent == null) localScale = worldScale;
                else
                {
                    Vector3 ps = parent.lossyScale;
                    localScale = new Vector3(SafeDivide(worldScale.x, ps.x), SafeDivide(worldScale.y, ps.y), SafeDivide(worldScale.z, ps.z));
                }
            }
            hasChanged = true;
            Lifecycle.HierarchyActiveChanged(m_kGameObject, wasActive);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_kChildren.Count) throw new UnityException("Transform child out of bounds");
            return m_kChildren[index];
        }

        // A name, or a path of names joined by '/', below this transform (any active state).
        public Transform Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Split('/');
            Transform current = this;
            foreach (string part in parts)
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..") next = current.m_kParent;
                else
                {
                    foreach (Transform child in current.m_kChildren)
                    {
                        if (child.m_kGameObject.name == part)
                        {
                            next = child;
                            break;
                        }
                    }
                }
                if ((object)next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void DetachChildren()
        {
            foreach (Transform child in m_kChildren.ToArray()) child.SetParent(null, true);
        }

        public IEnumerator GetEnumerator()
        {
            // Loops over a copy of the child list taken when the loop starts, so children moved or
            // added during the loop do not change what it visits, unlike Unity, whose enumerator
            // reads the live children by index as it goes.
            return m_kChildren.ToArray().GetEnumerator();
        }

        // this transform and every transform below it, depth first
        internal List<Transform> SelfAndDescendants()
        {
            List<Transform> list = new List<Transform>();
            Collect(this, list);
            return list;
        }

        static void Collect(Transform t, List<Transform> list)
        {
            list.Add(t);
            for (int i = 0; i < t.m_kChildren.Count; i++) Collect(t.m_kChildren[i], list);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
