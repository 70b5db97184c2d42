using UnityEngine;

/// <summary>
/// Which studio's branding the build shows on the splash screen.
/// </summary>
public class StudioSettings : ScriptableObject
{
    public Studio studio;

    public enum Studio
    {
        Developer,
        Publisher
    }
}
