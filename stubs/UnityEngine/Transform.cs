// Stand-in for the Unity engine (UnityEngine): Transform, position, rotation and scale in a parent-child tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        protected internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; Host.worldVersion++; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value.Normalized(); Host.worldVersion++; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; Host.worldVersion++; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPos : parentTransform.LocalToWorld(localPos); }
            set { localPosition = parentTransform is null ? value : parentTransform.WorldToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : (parentTransform.rotation * localRot).Normalized(); }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Multiplies the parents' scales axis by axis and ignores their rotations, so under a
            // rotated parent with unequal axis scales the result can differ from Unity's
            // lossyScale.
            get { return parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        /// <summary>
        /// These three are read-only here, whereas Unity also lets forward, right and up be set to
        /// turn the transform.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform is null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The child with that name (a path "a/b" goes down the tree).</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own child.");
                    return;
                }
            }
            if (ReferenceEquals(parent, parentTransform))
            {
                return;
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            List<GameObject> tree = Host.Subtree(gameObject);
            bool[] before = Host.ActiveStates(tree);
            Attach(parent);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent is null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
            }
            Host.ActivationChanged(tree, before);
        }

        /// <summary>Moves by translation, along the object's own axes unless relativeTo is Space.World.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRotation = localRot * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>Turns forward toward the point, keeping up toward world up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 1e-6f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        // Parent link only, no pose or activation change.
        internal void Attach(Transform parent)
        {
            Host.worldVersion++;
            if (!(parentTransform is null))
            {
                parentTransform.children.RemoveAll(c => ReferenceEquals(c, this));
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        // A replacing transform (RectTransform) takes the old one's pose and place in the tree.
        internal void TakeOver(Transform old)
        {
            Host.worldVersion++;
            localPos = old.localPos;
            localRot = old.localRot;
            localScl = old.localScl;
            parentTransform = old.parentTransform;
            if (!(parentTransform is null))
            {
                int i = parentTransform.children.FindIndex(c => ReferenceEquals(c, old));
                parentTransform.children[i] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.parentTransform = this;
            }
            old.children.Clear();
            old.destroyed = true;
        }

        internal Vector3 LocalToWorld(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform is null ? inParent : parentTransform.LocalToWorld(inParent);
        }

        internal Vector3 WorldToLocal(Vector3 p)
        {
            Vector3 inParent = parentTransform is null ? p : parentTransform.WorldToLocal(p);
            Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
            return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
        }

        static float Divide(float a, float b)
        {
            return Math.Abs(b) < 1e-9f ? 0f : a / b;
        }
    }
}
