/*
 * Slides a UI panel over half a second between a shown anchored position (0, -5) and a hidden one
 * (0, 100). The static Instance refers to the last popup that ran Awake.
 */
using UnityEngine;
using System.Collections;

public class NotificationPopup : MonoBehaviour
{
    public static NotificationPopup Instance;

    bool isVisible;
    RectTransform rect;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        rect = GetComponent<RectTransform>();
    }

    public void Show()
    {
        isVisible = true;
        StartCoroutine(MoveTo(new Vector3(0, -5, 0)));
    }

    public void Hide()
    {
        isVisible = false;
        StartCoroutine(MoveTo(new Vector3(0, 100, 0)));
    }

    IEnumerator MoveTo(Vector3 position)
    {
        Vector3 startPos = rect.anchoredPosition;

        var endTime = Time.time + 0.5f;
        while (Time.time < endTime)
        {
            // The factor runs from 0 to 1 over the half second.
            rect.anchoredPosition = Vector3.Lerp(startPos, position, 1.0f - (endTime - Time.time) / 0.5f);
            yield return null;
        }
        rect.anchoredPosition = position;
    }
}
