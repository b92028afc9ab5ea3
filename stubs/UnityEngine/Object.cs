// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object obj) => obj != null && obj.Alive;

        /// <summary>
        /// Only GameObjects are removed at the end of the frame, so destroying a component or asset
        /// here does nothing; Unity removes a destroyed component from its object.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                // This is a shallow copy: references to objects in the original's hierarchy still
                // point there, and a clone of a started behaviour never gets Start. Unity remaps
                // such references to the copy and starts each clone.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.roots.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
        /// unlike Unity.
        /// </summary>
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal override bool Alive => !gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(call => call.target == this && call.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        N.Matrix4x4 World()
        {
            N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation) * N.Matrix4x4.CreateTranslation(localPosition);
            return parentTransform == null ? local : local * parentTransform.World();
        }

        public Vector3 position
        {
            get { return World().Translation; }
            set
            {
                N.Matrix4x4 inverse = N.Matrix4x4.Identity;
                if (parentTransform != null)
                {
                    N.Matrix4x4.Invert(parentTransform.World(), out inverse);
                }
                localPosition = N.Vector3.Transform(value, inverse);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation.value * localRotation.value; }
            set { localRotation = parentTransform == null ? value : N.Quaternion.Inverse(parentTransform.rotation) * value.value; }
        }

        internal N.Vector3 lossyScale => parentTransform == null ? localScale : parentTransform.lossyScale * (N.Vector3)localScale;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 oldPosition = position;
                Quaternion oldRotation = rotation;
                N.Vector3 oldScale = lossyScale;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    oldScale /= value.lossyScale;
                }
                else
                {
                    Engine.roots.Add(gameObject);
                }
                localScale = oldScale;
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation);

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void Translate(Vector3 translation) => position = (N.Vector3)position + N.Vector3.Transform(translation, rotation);

        public void LookAt(Vector3 worldPosition)
        {
            N.Vector3 forward = N.Vector3.Normalize((N.Vector3)worldPosition - (N.Vector3)position);
            N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, forward));
            N.Vector3 up = N.Vector3.Cross(forward, right);
            rotation = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(right.X, right.Y, right.Z, 0f, up.X, up.Y, up.Z, 0f, forward.X, forward.Y, forward.Z, 0f, 0f, 0f, 0f, 1f));
        }
    }
}
