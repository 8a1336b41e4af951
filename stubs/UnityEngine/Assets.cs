// Stand-in for the Unity engine's assets and small components (ScriptableObject, Sprite,
// AudioClip, AudioSource, Canvas, Camera, RectTransformUtility, HideInInspector, Random): only
// what the game's scripts call. An AudioSource prints what it plays, as a speaker would.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0}{1}, volume {2}", clip?.name, loop ? " (loop)" : "", volume));
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public static class Random
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>The canvas covers the screen, so a screen point is the world point on the rectangle's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            if (rect == null)
            {
                return false;
            }
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
