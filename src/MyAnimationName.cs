/// <summary>
/// 动画状态名的前缀，后面跟两位数字
/// </summary>
public static class MyAnimationName
{
    public const string Win = "Win";
    public const string Free = "Free";
}
