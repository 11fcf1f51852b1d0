// Stands in for the Unity engine: objects, game objects and the lookups over live objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive { get { return !destroyed; } }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && obj.Alive;
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            return Instantiate(original, source.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// Clones the whole GameObject of original, awakens the clone at once and returns the
        /// clone's counterpart of original.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = source.Clone();
            clone.transform.position = position;
            // The rotation argument is ignored and the clone always gets zero Euler angles, while
            // Unity applies the given rotation.
            clone.transform.eulerAngles = new Vector3(0, 0, 0);
            Host.Awaken(clone);
            return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.destroys.Add(Tuple.Create(obj, Host.frame + Host.Frames(t)));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).persistent = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.LiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.LiveComponents().OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// A GameObject that is not live is a prefab: never found, updated or awakened.
        /// </summary>
        internal GameObject(string name, bool live)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (live)
            {
                Host.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits until the host next awakens objects, whereas Unity calls Awake inside
            // AddComponent.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Clone()
        {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.name = name + "(Clone)";
            clone.destroyed = false;
            clone.persistent = false;
            clone.components = components.Select(component => component.CloneFor(clone)).ToList();
            clone.transform = (Transform)clone.components[0];
            Host.objects.Add(clone);
            return clone;
        }
    }
}
