using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries no logic; both Unity callbacks are empty.
/// </summary>
public class Setting : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
