// A stand-in for the Unity engine: sprites, clips, renderers, cameras and canvases are plain named
// objects; there is no rendering and no sound, and a played clip writes "sound <clip name>".
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + (clip ? clip.name : ""));
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on the object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = o.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
    }
}
