// Stands in for the Unity engine: components, with Unity 4's shortcuts to a GameObject's others.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Copies every field onto a new component of owner.
        /// </summary>
        internal virtual Component CloneFor(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public class Material
    {
        public Color color = Color.white;

        /// <summary>
        /// The shader properties set by SetColor, read back for the screen.
        /// </summary>
        public Dictionary<string, Color> NamedColors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color)
        {
            NamedColors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CloneFor(GameObject owner)
        {
            Renderer clone = (Renderer)base.CloneFor(owner);
            clone.material = new Material { color = material.color, NamedColors = new Dictionary<string, Color>(material.NamedColors) };
            return clone;
        }
    }

    /// <summary>
    /// Mass 1, no gravity and no torque: a force only changes the velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            velocity += force * Time.deltaTime;
        }
    }

    /// <summary>
    /// An axis-aligned box of size times the transform's localScale, around the transform's
    /// position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Mesh : Object
    {
    }
}
