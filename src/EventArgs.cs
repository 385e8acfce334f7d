/// <summary>
/// 视图读取的事件名
/// </summary>
public static class EventArgs
{
    /// <summary>
    /// Views receive the same strings as the Consts event names, so comparing with either one
    /// matches.
    /// </summary>
    public const string EnterScene = Consts.E_EnterScene;
    public const string ChangeDifficulty = Consts.E_ChangeDifficulty;
    public const string ChangeBackgroundMusic = Consts.E_ChangeBackgroundMusic;
    public const string ChangeEffectMusic = Consts.E_ChangeEffectMusic;
}
