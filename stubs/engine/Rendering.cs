// Stand-in of Unity's engine (UnityEngine): camera, sprites, canvas, resources and sound. Nothing
// is drawn or played; a sound prints what plays. Only the members that the game calls are here.
using System;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Set by the host.</summary>
        public static Camera main { get; set; }

        public float orthographicSize = 5;
        public float aspect = 1;
    }

    public class Sprite : Object
    {
        /// <summary>Its size in world units.</summary>
        public Vector2 size = new Vector2(1, 1);

        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        /// <summary>Centred on the object, sized by its sprite.</summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, sprite == null ? Vector3.zero : new Vector3(sprite.size.x, sprite.size.y, 0)); }
        }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Debug.Log("PLAY SOUND " + clip.name + " " + volume);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A Sprite or AudioClip named after path's last part, when a file (any extension) lies at
        /// Resources/path beside the program; else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite(name);
                if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip(name);
            }
            return null;
        }
    }
}
