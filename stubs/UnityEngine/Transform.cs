// A stand-in for Unity, not Unity: a transform composes position, rotation and scale (mirrors
// included) from parent to child, and setting its parent keeps its world position and rotation.
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal Num.Matrix4x4 World
        {
            get
            {
                Num.Matrix4x4 local = Num.Matrix4x4.CreateScale(localScale.N) * Num.Matrix4x4.CreateFromQuaternion(localRotation.N)
                    * Num.Matrix4x4.CreateTranslation(localPosition.N);
                return parentTransform is null ? local : local * parentTransform.World;
            }
        }

        internal Num.Matrix4x4 Inverse
        {
            get
            {
                Num.Matrix4x4.Invert(World, out Num.Matrix4x4 inverse);
                return inverse;
            }
        }

        /// <summary>Turns a point of this transform's space into world space.</summary>
        internal Vector3 ToWorld(Vector3 local) => new Vector3(Num.Vector3.Transform(local.N, World));

        /// <summary>
        /// This is internal here, where Unity's lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(localScale, parentTransform.lossyScale);

        public Vector3 position
        {
            get => new Vector3(World.Translation);
            set => localPosition = parentTransform is null ? value : new Vector3(Num.Vector3.Transform(value.N, parentTransform.Inverse));
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// This stub gives eulerAngles only a setter, while Unity's can also be read.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                Attach(value);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        /// <summary>Moves this transform under another, keeping its local values.</summary>
        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This searches only direct children whose whole name matches, while Unity's Find also
        /// follows slash-separated paths to deeper children.
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);

        internal override Component Clone()
        {
            var copy = (Transform)base.Clone();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }
}
