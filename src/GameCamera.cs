/*
 * Lets other code reach this camera's CameraBehaviour through a static instance set in Awake.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public static GameCamera Instance;
    public CameraBehaviour CameraBehaviour;

    void Awake()
    {
        Instance = this;
        CameraBehaviour = GetComponent<CameraBehaviour>();
    }
}
