/*
 * Caches the UILabel on the assigned label object at Awake and lets callers set its text; SetLabel
 * does nothing if no UILabel was found.
 */
using UnityEngine;

public class TargetLabelPicPos : MonoBehaviour
{
    public GameObject label;

    UILabel labelInfo;

    Vector3 rot;

    //0
    int[] arry0 = { 180, 0, -90, 90, 0 };
    //1
    int[] arry1 = { 180, 0, 90, -90, 0 };

    Vector3 pos;
    int id = 0;
    // Use this for initialization
    void Awake()
    {
        labelInfo = label.GetComponent<UILabel>();
    }

    void Update()
    {
    }
    public void SetLabel(string str)
    {
        if (labelInfo != null)
            labelInfo.text = str;
    }
}
