// A stand-in for the Unity engine: objects, components and the transform tree of the running scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// There is no == overload here, so a destroyed object still compares unequal to null, whereas
    /// Unity reports a destroyed object as equal to null.
    /// </summary>
    public class Object
    {
        public string name;

        //a copy joins the scene at that place, with copies of the original's components
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be passed here, and only its own components are copied;
            // Unity's Instantiate also accepts a component and copies the child transforms with
            // their objects.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                Component work = component.Copy();
                work.gameObject = copy;
                copy.components.Add(work);
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        //the object leaves the scene at the end of the frame
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                // Passing a component throws on the cast here, while Unity destroys just that
                // component.
                Scene.destroyed.Add((GameObject)obj);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
            : this(name, true)
        {
        }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Scene.objects.Add(this);
            }
        }

        //a prefab is kept out of the scene: only its copies run
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            //a UI graphic lays itself out on a RectTransform, as in Unity
            if (component is UI.Graphic && !(transform is RectTransform))
            {
                RectTransform rect = new RectTransform();
                rect.gameObject = this;
                components[0] = transform = rect;
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            return Scene.objects.Find(obj => obj.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.objects.Find(obj => obj.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTrans;
        List<Transform> children = new List<Transform>();

        //the child keeps its place in the world
        public Transform parent
        {
            get { return parentTrans; }
            set
            {
                if (parentTrans != null)
                {
                    parentTrans.children.Remove(this);
                }
                parentTrans = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetSiblingIndex(int index)
        {
            parentTrans.children.Remove(this);
            parentTrans.children.Insert(index, this);
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.parentTrans = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }
}
