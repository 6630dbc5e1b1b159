/*
 * Copies alpha each LateUpdate, in edit mode too, onto a UIWidget and/or UIPanel on this object,
 * either of which may be absent.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
    [RangeAttribute(0f, 1f)]
    public float alpha = 1f;

    UIWidget mWidget;
    UIPanel mPanel;

    void OnEnable() { mWidget = GetComponent<UIWidget>(); mPanel = GetComponent<UIPanel>(); LateUpdate(); }

    void LateUpdate() { if (mWidget != null) mWidget.alpha = alpha; if (mPanel != null) mPanel.alpha = alpha; }
}
