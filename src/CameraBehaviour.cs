/*
 * Eases the camera toward one of four fixed poses set by the Switch methods, closing part of the
 * gap each frame. While a press in the scene is flagged, horizontal drags turn the target yaw.
 */
using UnityEngine;

/// <summary>
/// 镜头在几个视角之间缓动；商店场景里按住拖动可以转动视角
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
    public bool isPressInScene;

    Vector3 targetPos;
    Vector3 targetRot;

    static readonly Vector3 readyPos = new Vector3(0, 3f, -372f), readyRot = new Vector3(8, 0, 0);
    static readonly Vector3 shopPos = new Vector3(0, 2.5f, -368f), shopRot = new Vector3(5, 0, 0);
    static readonly Vector3 scenePos = new Vector3(0, 12f, -60f), sceneRot = new Vector3(20, 0, 0);
    static readonly Vector3 endPos = new Vector3(0, 2f, -366f), endRot = Vector3.zero;

    public void SwitchReady()
    {
        Switch(readyPos, readyRot);
    }

    /// <summary>
    /// 直接到准备视角，不缓动
    /// </summary>
    public void SwitchReadyNow()
    {
        Switch(readyPos, readyRot);
        // Copying the target straight onto the transform leaves Update nothing to ease.
        transform.position = targetPos;
        transform.localEulerAngles = targetRot;
    }

    public void SwitchShop()
    {
        Switch(shopPos, shopRot);
    }

    public void SwitchShopScene()
    {
        Switch(scenePos, sceneRot);
    }

    public void SwitchEnd()
    {
        Switch(endPos, endRot);
    }

    void Switch(Vector3 pos, Vector3 rot)
    {
        targetPos = pos;
        targetRot = rot;
    }

    public void OnDragScene(Vector2 delta)
    {
        if (isPressInScene)
        {
            // Turns 0.2 degrees per unit of drag, so a drag of 100 turns 20 degrees.
            targetRot.y += delta.x * 0.2f;
        }
    }

    void Update()
    {
        // A factor of 5 × deltaTime closes about a sixth of the remaining gap per frame at 30
        // frames a second.
        transform.position = Vector3.Lerp(transform.position, targetPos, 5 * Time.deltaTime);
        transform.rotation = Quaternion.Euler(Vector3.Lerp(transform.localEulerAngles, targetRot, 5 * Time.deltaTime));
    }
}
