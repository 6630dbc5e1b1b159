/*
 * Show only re-enables this component.
 */
using UnityEngine;

/// <summary>
/// 商店和开始界面角色脚下的影子
/// </summary>
public class CharacterShadowTest : MonoBehaviour
{
    public void Show()
    {
        enabled = true;
    }
}
