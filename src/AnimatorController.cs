/*
 * Each movement-state change of the Actor on this object plays the Animator state named after it,
 * for example Runing.
 */
using UnityEngine;

/// <summary>
/// 角色状态变了就播对应的动画
/// </summary>
public class AnimatorController : MonoBehaviour
{
    Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        GetComponent<Actor>().OnStateChange += OnStateChange;
    }

    void OnStateChange(E_MoveType type)
    {
        animator.Play(type.ToString());
    }
}
