// Stand-in for the Unity engine: a plain replacement of the objects and components
// that the game's scripts use, written from what they call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // ------------------------------------------------------------
        // the object goes at the end of the frame, or after t seconds
        public static void Destroy(Object obj, float t = 0.0f)
        {
            Engine.Doom(obj, t);
        }

        // ------------------------------------------------------------
        // a new object in the scene with a copy of each component of the original
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject go = new GameObject(original.name + "(Clone)") { tag = original.tag };
            go.transform.position = position;
            go.transform.rotation = rotation;
            // Only the original's own components are copied, each member-wise; its children are
            // not, unlike Unity, which clones the whole hierarchy.
            foreach (Component c in original.Components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go.Components.Add(copy);
            }
            Engine.AwakeActive();
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;

        internal readonly List<Component> Components = new List<Component>();
        internal bool InScene;

        private bool _activeSelf = true;

        // ------------------------------------------------------------
        public GameObject(string name) : this(name, true)
        {
        }

        // ------------------------------------------------------------
        // inScene false: a prefab, which never runs itself
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            InScene = inScene;
            if (inScene)
            {
                Engine.Objects.Add(this);
            }
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // ------------------------------------------------------------
        public void SetActive(bool value)
        {
            _activeSelf = value;
            if (value)
            {
                Engine.AwakeActive();
            }
        }

        // ------------------------------------------------------------
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            Engine.AwakeActive();
            return component;
        }

        // ------------------------------------------------------------
        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        // ------------------------------------------------------------
        // the object first, then its children
        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity's default, which skips them.
            T found = GetComponent<T>();
            foreach (GameObject child in Engine.Objects.Where(go => go.transform.parent == transform))
            {
                if (found != null)
                {
                    break;
                }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        // ------------------------------------------------------------
        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        // ------------------------------------------------------------
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Engine.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        // ------------------------------------------------------------
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // ------------------------------------------------------------
        // in the order they were added
        public T[] GetComponents<T>()
        {
            return gameObject.Components.OfType<T>().ToArray();
        }

        // ------------------------------------------------------------
        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting parent here keeps the local position, so the world position moves; Unity's
        /// parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;

        // in the world: the parent's position plus the local one
        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Extents { get; }

        // ------------------------------------------------------------
        // the two boxes overlap
        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center;
            Vector3 e = Extents + other.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1.0f, 1.0f, 1.0f);

        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Extents => size * 0.5f;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2.0f;

        internal override Vector3 Center => transform.position;
        internal override Vector3 Extents => new Vector3(radius, height * 0.5f, radius);

        // ------------------------------------------------------------
        public void Move(Vector3 motion)
        {
            // Moves by the whole motion with no collision, unlike Unity, which stops and slides
            // against colliders.
            transform.position += motion;
        }
    }

    public class Animation : Behaviour
    {
        private HashSet<string> _clips;

        // the clip that the last CrossFade started
        public string Playing { get; private set; }

        // ------------------------------------------------------------
        public void AddClip(AnimationClip clip, string newName)
        {
            (_clips ??= new HashSet<string>()).Add(newName);
        }

        // ------------------------------------------------------------
        public void CrossFade(string animation)
        {
            // Switches at once with no fade, unlike Unity's default 0.3 s blend.
            if (_clips != null && _clips.Contains(animation))
            {
                Playing = animation;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        // the names of the clips played, for the host to show
        public static readonly List<string> Played = new List<string>();

        // ------------------------------------------------------------
        public void PlayOneShot(AudioClip clip)
        {
            // Records the clip's name instead of playing any sound.
            Played.Add(clip.name);
        }
    }

    public class Light : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order)
        {
        }
    }
}
