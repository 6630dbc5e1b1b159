/*
 * Effects show from quality level 1 up, and shadows and outlines from level 2, based on Unity's
 * current quality setting.
 */
using UnityEngine;

/// <summary>
/// 按画质等级决定特效和阴影描边
/// </summary>
public static class QualityManager
{
    public static bool isShowFx()
    {
        return QualitySettings.GetQualityLevel() >= 1;
    }

    public static bool isShowShadowAndOutline()
    {
        return QualitySettings.GetQualityLevel() >= 2;
    }
}
