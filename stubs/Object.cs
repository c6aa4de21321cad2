// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        // The scripts only ever instantiate and destroy whole game objects.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject clone = Engine.Clone(original);
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.ScheduleDestroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        bool active = true;

        public Transform transform { get; }
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool InScene => !destroyed && !transform.root.gameObject.template;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (InScene && was != activeInHierarchy)
            {
                if (value)
                {
                    Engine.Wake(this);
                }
                else
                {
                    Engine.Sleep(this);
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.Attach(this);
            Engine.FillSerialized(component);
            if (InScene && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Only the strings are compared, so an undefined tag just gives false here, while Unity
        /// reports an undefined tag as an error.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        /// <summary>
        /// Only the exact name matches here, while Unity's Find also takes a slash-separated path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that has never been defined gives an empty array here, where Unity throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
            go.components.Add(this);
        }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public bool CompareTag(string value) => owner.tag == value;

        public T GetComponent<T>() => owner.GetComponent<T>();

        // Engine state for the frame loop, not serialized.
        internal bool awoken;
        internal bool started;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, Engine.Run(this, methodName), time);
        }

        internal int coroutineRun;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine, coroutineRun);
        }

        // Ends the coroutines started so far; Invokes go on.
        public void StopAllCoroutines() => coroutineRun++;
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        internal Transform root => parentTransform == null ? this : parentTransform.root;

        // A destroyed transform throws, as Unity's does.
        public Vector3 position
        {
            get => destroyed ? throw new MissingReferenceException("The Transform has been destroyed but you are still trying to access it.")
                : parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value
                : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            // Unlike position, rotation can still be read after the transform is destroyed; Unity
            // throws MissingReferenceException here too.
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }
}
