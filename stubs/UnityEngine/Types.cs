// Stand-in for the Unity engine, written for this project: values, time, input, media and drawing
// state. Media and drawing only record their state, for a screen print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Time values come from the engine's frame counter at a fixed 60 frames per second, so the
    /// waits in a test decide every timed result.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity reports the real length of the last frame. Here every frame counts as exactly a
        /// sixtieth of a second.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return Engine.frame / 60f; } }
    }

    public static class Application { public static int targetFrameRate = -1; }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastOneShot;
        public float time;
        [SerializeField] private float volumeValue = 1;
        public bool isPlaying { get; private set; }
        public bool paused { get; private set; }
        public float volume { get { return volumeValue; } set { volumeValue = Math.Clamp(value, 0f, 1f); } }
        public void Play() { isPlaying = true; paused = false; time = 0; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        /// <summary>
        /// Unity plays the clip scaled by volumeScale. Here nothing plays, the scale is ignored,
        /// and only the clip is kept for tests to read.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public class CanvasGroup : Behaviour { public float alpha = 1; }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>
    /// Unity returns the enabled camera tagged MainCamera. This stub returns null whatever the
    /// scene holds.
    /// </summary>
    public class Camera : Behaviour { public static Camera main { get { return null; } } }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class LineRenderer : Component
    {
        public float startWidth, endWidth;
        public List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get { return points.Count; }
            set
            {
                while (points.Count > value) points.RemoveAt(points.Count - 1);
                while (points.Count < value) points.Add(new Vector3());
            }
        }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }
}
