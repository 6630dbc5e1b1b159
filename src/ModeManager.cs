/// <summary>
/// 当前的模式；教学的进度 tutorNum 留在这里
/// </summary>
public class ModeManager
{
    public E_ModeStateType type;
    public int tutorNum;
    public ModeState modeState;

    public void Init()
    {
        // The Tutor flag reads false until saved as true, so the first play gets the tutorial and
        // later plays get the timed mode.
        type = LocalDataManager.GetLocalData(LocalDataType.Tutor, false) ? E_ModeStateType.Time : E_ModeStateType.Tutorial;
        modeState = type == E_ModeStateType.Tutorial ? (ModeState)new TutorialMode() : new TimeMode();
        modeState.Init();
    }
}
