// Stand-in for the Unity engine's Transform and RectTransform: parent and children, sibling order,
// position = parent position + localPosition (rotation and scale are kept, not composed).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentRef == null ? localPosition : parentRef.position + localPosition;
            set => localPosition = parentRef == null ? value : value - parentRef.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Transform parent { get => parentRef; set => SetParent(value, true); }
        public Transform root => parentRef == null ? this : parentRef.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumerates a copy of the children, so removing or reparenting a child inside a foreach
        /// neither skips nor repeats one; Unity's enumerator reads the children by index as it
        /// goes.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parentRef == newParent) return;
            Vector3 world = position;
            if (parentRef != null) parentRef.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parentRef = newParent;
            if (newParent != null) newParent.children.Add(this);
            else { Engine.Roots.Add(gameObject); gameObject.scene = Engine.BuildScene; }
            if (worldPositionStays) position = world;
            Engine.ActivationChanged(gameObject);
        }

        public int GetSiblingIndex() => parentRef == null ? Engine.Roots.IndexOf(gameObject) : parentRef.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentRef == null)
            {
                if (!Engine.Roots.Remove(gameObject)) return;
                Engine.Roots.Insert(Mathf.Clamp(index, 0, Engine.Roots.Count), gameObject);
                return;
            }
            parentRef.children.Remove(this);
            parentRef.children.Insert(Mathf.Clamp(index, 0, parentRef.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here the anchored position is just the local x and y, whereas Unity measures it from the
        /// anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
