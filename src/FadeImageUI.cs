/*
 * Stretches a solid-colored UI Image over a parent and shows or hides it. Awake caches the Image
 * and RectTransform, so EnableFadeImageUI must run only after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FadeImageUI : MonoBehaviour
{
    [HideInInspector]
    public Image imageUI;
    [HideInInspector]
    public RectTransform rectransfromReference;

    private void Awake()
    {
        imageUI = GetComponent<Image>();
        rectransfromReference = GetComponent<RectTransform>();
    }

    public void EnableFadeImageUI(Color color, Transform parent)
    {
        imageUI.color = color;

        // SETTING PARENTS AND REPOSITIONING
        transform.SetParent(parent, true);
        transform.localScale = Vector3.one;
        // Being the last sibling draws the image above the parent's other children.
        transform.SetAsLastSibling();

        // RESETING THE RECTRANSFORM
        rectransfromReference.anchoredPosition3D = Vector3.zero;

        // Anchors at the parent's corners plus zero offsets make the image fill the parent
        // exactly.
        rectransfromReference.anchorMin = Vector3.zero;
        rectransfromReference.anchorMax = Vector3.one;

        rectransfromReference.offsetMin = Vector2.zero;
        rectransfromReference.offsetMax = Vector2.zero;
    }

    public void SetImageOn()
    {
        gameObject.SetActive(true);
    }

    public void SetImageOff()
    {
        gameObject.SetActive(false);
    }
}
