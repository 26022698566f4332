// Stand-in for the game engine's output components (UnityEngine): sound, animation, particles,
// renderers, text and the camera. Nothing is drawn or heard: sounds print a line each, and the
// rest keep their state for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

        /// <summary>
        /// The volumeScale argument is ignored and nothing is heard, unlike Unity, which plays the
        /// clip scaled by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("Sound: " + (clip ? clip.name : "none"));
        }

        public void Play()
        {
            Console.WriteLine("Music plays: " + (clip ? clip.name : "none"));
        }

        public void Stop()
        {
            Console.WriteLine("Music stops: " + (clip ? clip.name : "none"));
        }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        /// <summary>
        /// These hashes differ from Unity's own, so ids must come from this method; SetTrigger with
        /// any other number throws KeyNotFoundException.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = name.Aggregate(17, (h, c) => unchecked(h * 31 + c));
            names[hash] = name;
            return hash;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }

        public void SetTrigger(int id) { triggers.Add(names[id]); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // An orthographic camera looking along +z: pixels map to the world and back.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 1;
        public int pixelWidth = 640;
        public int pixelHeight = 960;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                return Engine.AllObjects()
                    .Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>())
                    .FirstOrDefault(camera => camera && camera.enabled);
            }
        }

        /// <summary>
        /// Unity would turn the ray with the camera's rotation; here the rotation is ignored.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            Vector3 eye = transform.position;
            float x = eye.x + (pixel.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect;
            float y = eye.y + (pixel.y / pixelHeight - 0.5f) * 2 * orthographicSize;
            return new Ray(new Vector3(x, y, eye.z), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 eye = transform.position;
            float x = ((world.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth;
            float y = ((world.y - eye.y) / (2 * orthographicSize) + 0.5f) * pixelHeight;
            return new Vector3(x, y, world.z - eye.z);
        }
    }
}
