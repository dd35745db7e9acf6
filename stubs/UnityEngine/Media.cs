// Stands in for the Unity engine: resources, sound, animation, sprites and UI text. Nothing is drawn
// or heard: AudioSource prints what it plays, the rest keep what they are given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // The asset of that name in the Resources folder beside the program, or null.
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0;
            return found ? new T { name = path } : null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("♪ " + clip.name + " " + volume.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state; // the state last played

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void Play(string stateName) { state = stateName; }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
