/*
 * Shared constants and helpers: court half sizes, tick lengths, shop positions, idle timing, rank
 * logo names and heights. It also holds a depth-first child search that includes inactive
 * children, actor scale by model type, and a recursive gravity switch.
 */
using System;
using UnityEngine;

public static class HelpUtil
{
    /// <summary>
    /// 球场的半宽和半长
    /// </summary>
    public const int sizeX = 50;
    public const int sizeY = 40;

    /// <summary>
    /// 排名一小时刷新一次
    /// </summary>
    public const long rankRefreshTime = TimeSpan.TicksPerHour;
    public const long secTime = TimeSpan.TicksPerSecond;

    //商店里角色和球的位置
    public static Vector3 defRolePos = new Vector3(0, 0.5f, -360f);
    public static Vector3 defBallPos = new Vector3(0, 1.5f, -360f);

    //待机动作的随机时间
    public const float standRdTime0 = 3f;
    public const float standRdTime1 = 6f;

    static readonly float[] rankLogoHight = { 60f, 66f, 72f };

    /// <summary>
    /// 找子物体，隐藏的也找
    /// </summary>
    public static Transform FindHideChildGameObject(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            // Searches a child's whole subtree before its next sibling, so a deep match under an
            // earlier child beats a later direct child.
            Transform found = FindHideChildGameObject(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static Vector3 GetActorScale(int modelType)
    {
        // Model type 2 gives scale 1.2.
        return Vector3.one * (1 + 0.1f * modelType);
    }

    public static string GetRankLogoName(int i)
    {
        return "rank_logo_" + i;
    }

    public static float GetRankLogoHight(int i)
    {
        // Only 0 to 2 are valid; any other index throws.
        return rankLogoHight[i];
    }

    public static void SetGravityRecursively(Transform t, bool useGravity)
    {
        Rigidbody body = t.GetComponent<Rigidbody>();
        if (body != null)
        {
            body.useGravity = useGravity;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            SetGravityRecursively(t.GetChild(i), useGravity);
        }
    }
}
