// Stand-in for the Unity engine, written from the calls the program makes: Transform hierarchy, RectTransform state, RectTransformUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        internal void SetLossyScale(Vector3 w) { var p = parentT == null ? Vector3.one : parentT.lossyScale; ls = new Vector3(Div(w.x, p.x), Div(w.y, p.y), Div(w.z, p.z)); }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        /// <summary>
        /// The result keeps world up as its up vector, so only the horizontal part of the value
        /// counts, while Unity sets rotation to FromToRotation(Vector3.right, value).
        /// </summary>
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.LookRotation(Vector3.Cross(value, Vector3.up), Vector3.up); }
        /// <summary>
        /// Keeps world forward and turns only the up vector toward the value, while Unity sets
        /// rotation to FromToRotation(Vector3.up, value).
        /// </summary>
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.LookRotation(Vector3.forward, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        /// <summary>
        /// Nothing here ever sets this to true, whereas Unity sets it whenever the transform
        /// changes.
        /// </summary>
        public bool hasChanged { get; set; }

        public Vector3 TransformPoint(Vector3 p) { var v = lp + lr * Vector3.Scale(ls, p); return parentT == null ? v : parentT.TransformPoint(v); }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            var v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
        public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo) { var q = Quaternion.Euler(eulers); if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation; }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { var q = Quaternion.AngleAxis(angle, axis); if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation; }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { var q = Quaternion.AngleAxis(angle, axis); position = point + q * (position - point); rotation = q * rotation; }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        // ---- hierarchy ----
        public Transform parent { get { if (go.ownParentPending) Blank.OwnParent(go); return parentT; } set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null;
            go.ownParentPending = false;
            if (ReferenceEquals(p, parentT)) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make '" + name + "' a child of its own descendant."); return; }
            bool was = go.activeInHierarchy;
            var wp = position; var wr = rotation; var ws = lossyScale;
            Attach(p);
            if (p != null) go.SetInScene(p.go.inScene);
            if (worldPositionStays) { position = wp; rotation = wr; SetLossyScale(ws); }
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Engine.Activate(go); else Engine.Deactivate(go); }
        }
        // Structural re-link only: no world-position keeping, no activation.
        internal void Attach(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this); else Engine.Roots.Remove(go);
            parentT = p;
            if (p != null) p.children.Add(this); else if (go.inScene) Engine.Roots.Add(go);
        }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (ReferenceEquals(t, p)) return true; return false; }
        public Transform GetChild(int index)
        {
            if (index >= 0 && index < children.Count) return children[index];
            // An index out of range throws as in Unity only on an object that is not blank; on a
            // blank object, children are made until the index exists, and a negative index counts
            // as 0.
            if (!go.blank) throw new UnityException("Transform child out of bounds");
            if (index < 0) index = 0;
            while (children.Count <= index) Blank.Child(go, "child" + children.Count, true, false);
            return children[index];
        }
        public Transform Find(string n)
        {
            if (n == null) throw new ArgumentNullException(nameof(n));
            var cur = this;
            foreach (var seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform next = Blank.Shown(cur).FirstOrDefault(c => c.go.name == seg);
                // Where Unity returns null for a missing child, a blank object instead renames a
                // matching blank child or makes a new child named after the segment, and the walk
                // goes on from it.
                if (next == null)
                {
                    if (!cur.go.blank) return null;
                    // a child made for GetComponentInChildren<Text> is the one later asked for as "Item_Text"
                    foreach (var c in cur.children) if (c.go.blank && seg.EndsWith("_" + c.go.name) && c.go.comps.Exists(k => !(k is Transform) && k.GetType().Name == c.go.name)) { c.go.name = seg; next = c; break; }
                    if (next == null) next = Blank.Child(cur.go, seg, false, false).tr;
                }
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string n) => Find(n);
        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : Math.Max(0, Engine.Roots.IndexOf(go));
        public void SetSiblingIndex(int index)
        {
            if (parentT != null) Move(parentT.children, this, index);
            else if (Engine.Roots.Contains(go)) Move(Engine.Roots, go, index);
        }
        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal virtual void CopyTo(Transform d) { d.lp = lp; d.lr = lr; d.ls = ls; }

        // AddComponent of a UI component on a plain-Transform object turns its Transform into a RectTransform.
        internal void ReplaceWithRect()
        {
            var rt = new RectTransform { go = go };
            CopyTo(rt);
            rt.parentT = parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = rt;
            foreach (var c in children) { c.parentT = rt; rt.children.Add(c); }
            children.Clear();
            go.comps[go.comps.IndexOf(this)] = rt;
            go.tr = rt;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        Vector2 amin = new Vector2(0.5f, 0.5f), amax = new Vector2(0.5f, 0.5f), size = new Vector2(100, 100), piv = new Vector2(0.5f, 0.5f);
        internal RectTransform() { }

        public Vector2 anchorMin { get => amin; set => amin = value; }
        public Vector2 anchorMax { get => amax; set => amax = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 pivot { get => piv; set => piv = value; }
        // The anchor reference point is taken as the parent's origin, so anchoredPosition is localPosition's x/y.
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(size, piv);
            set { var d = value - offsetMin; size -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - piv); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(size, Vector2.one - piv);
            set { var d = value - offsetMax; size += d; anchoredPosition += Vector2.Scale(d, piv); }
        }
        Vector2 ParentSize()
        {
            if (parentT is RectTransform p) return p.rect.size;
            if (go != null && go.FindComp(typeof(Canvas)) != null) return new Vector2(Screen.width, Screen.height);
            return Vector2.zero;
        }
        public Rect rect
        {
            get
            {
                var s = size + Vector2.Scale(amax - amin, ParentSize());
                if (parentT == null && go != null && go.FindComp(typeof(Canvas)) != null) s = new Vector2(Screen.width, Screen.height);
                return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float s)
        {
            int i = (int)axis; var p = ParentSize();
            var d = size; d[i] = s - p[i] * (amax[i] - amin[i]); size = d;
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float s)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float a = end ? 1 : 0;
            var mn = amin; mn[axis] = a; amin = mn; var mx = amax; mx[axis] = a; amax = mx;
            var sd = size; sd[axis] = s; size = sd;
            var ap = anchoredPosition; ap[axis] = end ? -inset - s * (1 - piv[axis]) : inset + s * piv[axis]; anchoredPosition = ap;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            if (corners == null || corners.Length < 4) { Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements."); return; }
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            if (corners == null || corners.Length < 4) return;
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
        /// <summary>
        /// Does nothing here, since rect is worked out on each read, whereas Unity recomputes the
        /// rectangle data at once.
        /// </summary>
        public void ForceUpdateRectTransforms() { }
        internal override void CopyTo(Transform d)
        {
            base.CopyTo(d);
            if (d is RectTransform r) { r.amin = amin; r.amax = amax; r.size = size; r.piv = piv; }
        }
    }

    public static class RectTransformUtility
    {
        // Screen and world coordinates are taken to be the same (an overlay canvas at scale 1).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect != null ? (Vector2)rect.InverseTransformPoint(screenPoint) : screenPoint;
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect != null ? rect.position.z : 0);
            return true;
        }
        /// <summary>
        /// Both overloads give true for any point, while Unity tests whether the point falls inside
        /// the rectangle.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => true;
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => true;
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
    }

    /// <summary>
    /// These three exceptions derive from Exception here, while Unity's derive from
    /// SystemException, so a catch on SystemException does not catch them.
    /// </summary>
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
    public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }
    public class MissingComponentException : Exception { public MissingComponentException(string message) : base(message) { } }
}
