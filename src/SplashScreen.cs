/*
 * Shows a studio-specific logo and background colour, fills a slider over two seconds, and then
 * asks the SceneManager to load the "Level Select" scene. The studio comes from the StudioSettings
 * asset and is matched against the content list.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
    float timer;

    [SerializeField]
    StudioSettings studioSettings;

    [SerializeField]
    SceneManager sceneManager;

    [SerializeField]
    Image image;

    [SerializeField]
    Camera camera;

    [SerializeField]
    Slider slider;

    [SerializeField]
    Content[] content;

    float timerSeconds = 2f;

    void Start()
    {
        Set();

        slider.minValue = 0f;
        slider.maxValue = timerSeconds;
        slider.value = 0f;
    }

    void Update()
    {
        timer += Time.deltaTime;

        slider.value = Mathf.Max(0f, timer);

        // Keeps counting until timer reaches timerSeconds; for example, 2 seconds at 60 frames per
        // second is about 120 frames.
        if (timer < timerSeconds) return;

        sceneManager.Load("Level Select");
    }

    public void Set()
    {
        if (!studioSettings) return;

        Content content = GetContent(studioSettings.studio);

        // Skips silently when no entry matches or when the image or camera is unassigned.
        if (content == null || image == null || camera == null) return;

        image.sprite = content.sprite;
        camera.backgroundColor = content.color;
    }

    public void Set(StudioSettings.Studio studio)
    {
        Content content = GetContent(studio);

        if (content == null || image == null || camera == null) return;

        image.sprite = content.sprite;
        camera.backgroundColor = content.color;
    }

    public Content GetContent(StudioSettings.Studio studio)
    {
        // Returns the first entry whose studio matches, so later duplicates are ignored; returns
        // null if none match.
        foreach (Content item in content)
        {
            if (item.Studio == studio)
            {
                return item;
            }
        }

        return null;
    }

    [System.Serializable]
    public class Content
    {
        [HideInInspector]
        public string name;

        [SerializeField]
        StudioSettings.Studio studio;

        [SerializeField]
        Sprite _sprite;

        [SerializeField]
        Color _color;

        public string Name { get { return name; } }
        public StudioSettings.Studio Studio { get { return studio; } }
        public Sprite sprite { get { return _sprite; } }
        public Color color { get { return _color; } }

        public void UpdateName()
        {
            name = studio.ToString();
        }
    }
}
