// Stand-in for the Unity engine's modules (not the engine): UI widgets, pointer events, UnityAction,
// scene loading and the analytics service, which only prints the events it is given.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1f;

        [SerializeField]
        float current;

        /// <summary>
        /// Kept within minValue and maxValue.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// A load waits for the end of the frame; the scenes are those given to Host.Start.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Host.activeScene; }

        public static void LoadScene(string sceneName) { Host.pendingScene = Host.BuildIndex(sceneName); }

        public static void LoadSceneAsync(string sceneName) { Host.pendingScene = Host.BuildIndex(sceneName); }

        public static void LoadSceneAsync(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("[Analytics] " + customEventName);
        }
    }
}
