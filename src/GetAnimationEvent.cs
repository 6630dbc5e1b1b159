using UnityEngine;

/// <summary>
/// 挂在 Animator 的物体上，接收动画事件
/// </summary>
public class GetAnimationEvent : MonoBehaviour
{
}
