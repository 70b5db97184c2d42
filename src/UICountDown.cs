/*
 * Shows a countdown label, and Open writes the starting number before activating the object, so
 * the panel appears already showing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICountDown : MonoBehaviour
{
    [SerializeField]
    private Text label;

    public void Open(int seconds)
    {
        UpdateTime(seconds);
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void UpdateTime(int seconds)
    {
        label.text = seconds.ToString();
    }

    public void SetText(string text)
    {
        label.text = text;
    }
}
