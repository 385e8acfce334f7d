/// <summary>
/// 场景事件参数
/// </summary>
public class SceneArgs
{
    //场景索引号
    public int sceneIndex;
}
