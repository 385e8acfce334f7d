/// <summary>
/// 一局游戏的参数
/// </summary>
public class GameParameter
{
    //复活花费
    public int RebornCost = 1;
    //初始生命
    public int Life = 3;
    //第一关的老鼠数
    public int RatMaxCount = 3;
    //每关增加的老鼠数
    public int RatIncrCount = 2;
    //老鼠到顶后爆炸的倒计时，比从 up 落到 down 更久
    public float RatBoomRemainingTime = 8f;
    //答案时间频率
    public int AnswerSpawnInterval = 2;
    //上升速度范围
    public (float, float) RatUpSpeedRange = (4f, 6f);
    //下落速度范围
    public (float, float) RatDownSpeedRange = (-6f, -4f);
    //答错时加速
    public float RatSpeedUp = 2f;
    //答对时减速
    public float RatSpeedDown = 1f;
    //加速和减速的持续时间
    public float RatSpeedUpTime = 2f;
    //算法阶段
    public (int, int) Algorithm = (1, 1);
    //答案范围（不含上限），减法和除法只用一位数
    public (int, int) AnswerRange = (1, 10);
    //眩晕时间
    public float RatStunTime = 1f;
}
