// Stand-in for NGUI, the Unity UI add-on: the widgets, tweens, springs, event listener and wrap
// content that the game calls (global namespace, as NGUI has it).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;

    /// <summary>Rounds position and size to whole pixels.</summary>
    public void MakePixelPerfect()
    {
        // Only rounds the position; NGUI's UISprite also resizes a simple sprite to its atlas
        // size, while here width and height stay as set.
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

/// <summary>Plays from 0 to 1 over duration while enabled, then disables itself.</summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        OnUpdate(0);
    }

    /// <summary>
    /// Only enables playback; unlike NGUI's UITweener, this has no style, delay, animation curve or
    /// onFinished callback.
    /// </summary>
    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        OnUpdate(factor);
        if (factor >= 1)
        {
            enabled = false;
        }
    }

    protected virtual void OnUpdate(float factor)
    {
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Moves localPosition toward target each frame and disables itself on arrival.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
        if ((transform.localPosition - target).sqrMagnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void BoolDelegate(GameObject go, bool state);

    /// <summary>
    /// Nothing in this stub raises onDrag or onPress; in NGUI, the UICamera event system calls them
    /// on input.
    /// </summary>
    public VectorDelegate onDrag;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

/// <summary>Lays its children out as rows with realIndex 0, -1, -2 … (kept within minIndex..maxIndex),
/// and when dragged re-uses them for the next realIndex values.</summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
    int first;
    float dragged;

    void Awake()
    {
        UIEventListener.Get(gameObject).onDrag += OnDrag;
    }

    public void SortBasedOnScrollMovement()
    {
        first = maxIndex;
        dragged = 0;
        WrapContent();
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
        dragged += delta.y;
        int rows = (int)(dragged / itemSize);
        dragged -= rows * itemSize;
        first = (int)Mathf.Clamp(first - rows, minIndex + transform.childCount - 1, maxIndex);
        WrapContent();
    }

    void WrapContent()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject row = transform.GetChild(i).gameObject;
            int realIndex = first - i;
            row.transform.localPosition = new Vector3(0, -i * itemSize, 0);
            row.SetActive(realIndex >= minIndex);
            if (realIndex >= minIndex && onInitializeItem != null)
            {
                onInitializeItem(row, i, realIndex);
            }
        }
    }
}
