// Stand-in for the Unity engine's built-in components, assets, attributes and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>A blank clip lasts a second.</summary>
        public float length = 1;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float startTime;
        public bool isPlaying
        {
            get { return playing && (loop || clip != null && Time.realtimeSinceStartup < startTime + clip.length); }
        }
        public void Play()
        {
            playing = true;
            startTime = Time.realtimeSinceStartup;
        }
        public void Stop() { playing = false; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here. Unity's RangeAttribute keeps them as fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>Reads Resources/ beside the program: path.prefab names the root's components one a
    /// line, path.csv or path.txt is a TextAsset, and a path with no file is a blank placeholder.</summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> types;

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!cache.TryGetValue(path, out asset))
            {
                cache[path] = asset = Read(path, typeof(T));
            }
            return asset as T;
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            foreach (string ext in new[] { ".csv", ".txt" })
            {
                if (File.Exists(file + ext))
                {
                    return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
                }
            }
            if (type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Sprite))
            {
                Object blank = (Object)Activator.CreateInstance(type);
                blank.name = name;
                return blank;
            }
            // A missing path gives an inactive, empty GameObject here, unlike Unity, where
            // Resources.Load returns null.
            GameObject prefab = new GameObject(name);
            Engine.objects.Remove(prefab);
            prefab.SetActive(false);
            if (File.Exists(file + ".prefab"))
            {
                foreach (string line in File.ReadAllLines(file + ".prefab"))
                {
                    if (line.Trim().Length > 0)
                    {
                        prefab.AddComponent(FindType(line.Trim()));
                    }
                }
            }
            return prefab;
        }

        static Type FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type t in a.GetExportedTypes())
                    {
                        if (t.IsSubclassOf(typeof(Component)))
                        {
                            types[t.Name] = t;
                        }
                    }
                }
            }
            return types[name];
        }
    }
}
