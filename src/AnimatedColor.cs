/*
 * RequireComponent guarantees a UIWidget, so LateUpdate can copy color without a null check.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class AnimatedColor : MonoBehaviour
{
    public Color color = Color.white;

    UIWidget mWidget;

    void OnEnable() { mWidget = GetComponent<UIWidget>(); LateUpdate(); }

    void LateUpdate() { mWidget.color = color; }
}
