/*
 * Settings dialog: keeps the sound and vibration icons in step with the stored preferences, and
 * flips a preference when its button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSetting : MonoBehaviour
{
    public Image sound;
    public Sprite[] spSound;
    public Image vibrate;
    public Sprite[] spVib;
    // Start is called before the first frame update
    void Start()
    {
        Set();
    }

    /// <summary>
    /// Sprite index 0 shows "on" and index 1 shows "off". The sound branch also starts or stops the
    /// UI music, so re-running Set applies the stored choice.
    /// </summary>
    public void Set()
    {
        if (LocalDataManager.isSound())
        {
            AudioManager.Instance.PlaySound(SoundIds.Bgm_ui);
            sound.sprite = spSound[0];
        }
        else
        {
            AudioManager.Instance.StopSound(SoundIds.Bgm_ui);
            sound.sprite = spSound[1];
        }

        if (LocalDataManager.isVibrating())
        {
            vibrate.sprite = spVib[0];
        }
        else
        {
            vibrate.sprite = spVib[1];
        }
    }

    /// <summary>
    /// True flips sound and false flips vibration. Set runs after the stored value changes so the
    /// icons and music follow it.
    /// </summary>
    public void ToggleBtn(bool b)
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        if (b)
        {
            LocalDataManager.SetLocalData(LocalDataType.Sound, !LocalDataManager.isSound());
            Set();
        }
        else
        {
            LocalDataManager.SetLocalData(LocalDataType.Vibrating, !LocalDataManager.isVibrating());
            Set();
        }
    }
}
