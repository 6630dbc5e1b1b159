/*
 * Writes the float width and height to the UIWidget as whole numbers each LateUpdate.
 * Mathf.RoundToInt sends halves to the even number, so 10.5 becomes 10.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatedWidget : MonoBehaviour
{
    public float width = 1f;
    public float height = 1f;

    UIWidget mWidget;

    void OnEnable() { mWidget = GetComponent<UIWidget>(); LateUpdate(); }

    void LateUpdate()
    {
        if (mWidget != null)
        {
            mWidget.width = Mathf.RoundToInt(width);
            mWidget.height = Mathf.RoundToInt(height);
        }
    }
}
