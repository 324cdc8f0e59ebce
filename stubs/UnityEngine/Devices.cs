// Stand-in for the game engine (Unity): plain stand-ins for the renderer and the sound device.
// Sprites and clips are names only (missing art and sound are blank placeholders); what a device
// would do is printed.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public sealed class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Console.WriteLine(gameObject.name + " plays " + stateName);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPaused { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound " + clip?.name);
        }

        public void Pause()
        {
            isPaused = true;
        }

        public void UnPause()
        {
            isPaused = false;
        }
    }
}
