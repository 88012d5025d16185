// Stand-in for the Unity engine written for this project: objects, components, Instantiate and Destroy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && copies.TryGetValue(target, out Object replacement))
                        {
                            field.SetValue(component, replacement);
                        }
                    }
                }
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.scene.SelectMany(obj => obj.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        /// <summary>
        /// An unknown tag gives null in this stub, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.scene.FirstOrDefault(obj => obj.tag == tag);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name => gameObject.name;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// The position is stored per object and does not follow the parent. In Unity, a child
        /// moves with its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The stub adds axis times angle to each Euler angle. Unity rotates about the given axis,
        /// and the two agree only for a single principal axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            Vector3 euler = rotation.eulerAngles;
            rotation.eulerAngles = new Vector3(Wrap(euler.x + axis.x * angle), Wrap(euler.y + axis.y * angle), Wrap(euler.z + axis.z * angle));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }

        /// <summary>
        /// The stub matches direct children only. Unity's Find also accepts "a/b" paths.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }
}
