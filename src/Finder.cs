using UnityEngine;

/// <summary>
/// Sits at the root of a part of a scene. Get gives the first T under the live finder of this kind,
/// inactive objects included, or null while none is alive.
/// </summary>
public class Finder<TFinder> : MonoBehaviour where TFinder : Finder<TFinder>
{
    static TFinder instance;

    public static bool Exists { get { return instance; } }

    public static T Get<T>() where T : Component
    {
        return instance ? instance.GetComponentInChildren<T>(true) : null;
    }

    void Awake()
    {
        instance = (TFinder)this;
    }
}

/// <summary>
/// Root of the scene's own objects.
/// </summary>
public class Finder : Finder<Finder> { }
