// Stand-in for the Unity engine (not the engine): time, screen, touch input, camera, renderers,
// sprites, physics bodies and box colliders, and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Frames are a fixed 0.02 s, scaled by timeScale (0 stands the game still).
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The fingers on the screen this frame (Host.Swipe puts them there). The mouse reads the first
    /// finger.
    /// </summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static Vector3 mousePosition { get { return touches.Count > 0 ? touches[0].position : Vector2.zero; } }

        public static bool GetMouseButtonDown(int button) { return touches.Count > 0 && touches[0].phase == TouchPhase.Began; }

        public static bool GetMouseButton(int button) { return touches.Count > 0; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    /// <summary>
    /// Named placeholders: nothing is drawn.
    /// </summary>
    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    /// <summary>
    /// Editor drawing: does nothing here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>
    /// A body that is not kinematic moves by its velocity each physics step. No gravity or
    /// collisions.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    /// <summary>
    /// A box around the object's position. A trigger tells its scripts when another collider's
    /// centre enters or leaves it.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 Center { get { return transform.position + center; } }

        internal bool Contains(Vector3 point)
        {
            Vector3 d = point - Center;
            return Math.Abs(d.x) <= size.x / 2f && Math.Abs(d.y) <= size.y / 2f && Math.Abs(d.z) <= size.z / 2f;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
