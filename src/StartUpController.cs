/// <summary>
/// 启动：注册模型和其余控制器
/// </summary>
public class StartUpController : Controller
{
    /// <summary>
    /// Runs on the start-up event that Game.Awake sends; it maps E_InitSDK to InitSDKController.
    /// </summary>
    public override void Execute(object data)
    {
        RegisterModel(new GameModel());
        RegisterController(Consts.E_InitSDK, typeof(InitSDKController));
    }
}
