// Stand-in for the Unity engine's Transform and RectTransform: a hierarchy with local position,
// euler angles and scale; world values compose parent position, scale and z rotation only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 localPos;
        [SerializeField] internal Vector3 localEuler;
        [SerializeField] internal Vector3 localScl = Vector3.one;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t.parentT)
                if (t == this)
                {
                    Debug.LogError("Cannot make a transform a child of itself or of its own children: " + name);
                    return;
                }
            Vector3 pos = position, scale = lossyScale;
            float rot = WorldZ;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                localEuler.z = Norm(rot - (p == null ? 0 : p.WorldZ));
                position = pos;
            }
            if (!go.destroyed) Engine.RefreshActive(go);
        }

        static float Div(float a, float b) => Math.Abs(b) < 1e-9f ? a : a / b;
        static float Norm(float a) => ((a % 360f) + 360f) % 360f;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            // Only a direct child with exactly this name is found. A path such as "a/b", which
            // Unity's Find follows down the hierarchy, finds nothing in this stub.
            foreach (Transform c in children) if (c.name == n) return c;
            return null;
        }

        public void SetAsFirstSibling()
        {
            // A root transform stays where it is here. Unity moves a root object to the top of the
            // scene's root objects.
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(0, this);
        }

        float WorldZ => localEuler.z + (parentT == null ? 0 : parentT.WorldZ);

        static Vector3 RotZ(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localEulerAngles
        {
            get { return localEuler; }
            set { localEuler = new Vector3(Norm(value.x), Norm(value.y), Norm(value.z)); }
        }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return localScl;
                Vector3 p = parentT.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 p = parentT == null ? Vector3.zero : parentT.eulerAngles;
                return new Vector3(Norm(p.x + localEuler.x), Norm(p.y + localEuler.y), Norm(p.z + localEuler.z));
            }
            set
            {
                Vector3 p = parentT == null ? Vector3.zero : parentT.eulerAngles;
                localEulerAngles = value - p;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + RotZ(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), WorldZ);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = RotZ(p - position, -WorldZ);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Vector3 TransformDirection(Vector3 d) => RotZ(d, WorldZ);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        /// <summary>
        /// The rect is centred with a size equal to sizeDelta, as if the pivot sat in the middle
        /// and the anchors coincided. Unity offsets the rect by its pivot and adds the parent's
        /// size between the anchors.
        /// </summary>
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
    }
}
