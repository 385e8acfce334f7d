using System.Collections.Generic;
using QuataBex.NetWork;
using UnityEngine;

/// <summary>
/// Holds the settings for one round. InitGameModel resets them before each new round.
/// </summary>
public class GameModel : Model
{
    /// <summary>
    /// -1 means no level has been started yet. StartLevel replaces it.
    /// </summary>
    private int m_CurrentPlayLevelIndex = -1;
    //这个类里面就是整个游戏的全局变量
    public int money;
    public int rebornCost;
    /// <summary>
    /// 关卡类型
    /// </summary>
    public int stage = 1;

    public int rebornTime;

    public List<int> answerList = new List<int>();


    public List<int> postionMap = new List<int>();

    /// <summary>
    /// 最大可发射老鼠数
    /// </summary>
    public int RatMaxCount;

    /// <summary>
    /// Increments per level
    /// </summary>
    public int RatIncrCount;

    /// <summary>
    /// 初始生命
    /// </summary>
    public int life;

    /// <summary>
    /// canon rat attack duration time
    /// </summary>
    public float ratBoomRemainingTime;

    /// <summary>
    /// 答案时间频率
    /// </summary>
    public int answerSpawnInterval;

    /// <summary>
    /// 答案移动速度
    /// </summary>
    public float ratUpSpeed;

    /// <summary>
    /// 答案随机速度范围
    /// </summary>
    public float ratUpSpeedRandomRange;

    /// <summary>
    /// 行进速度范围计算器
    /// </summary>
    public (float, float) ratUpSpeedRange;

    /// <summary>
    /// 下落速度
    /// </summary>
    public float ratDownSpeed;

    /// <summary>
    /// 下落随机范围
    /// </summary>
    public float ratDownSpeedRandomRange;

    /// <summary>
    /// 下落速度范围计算器
    /// </summary>
    public (float, float) ratDownSpeedRange;

    //上升速度更改
    public float ratSpeedUp;
    //上升速度产生
    public float ratSpeedDown;
    //答案减速效果的持续时间
    public float ratSpeedUpTime;

    /// <summary>
    /// time required for stunning 
    /// </summary>
    public float ratStunTime;

    /// <summary>
    /// 当前算法阶段（算法数，数字位数，交替）
    /// </summary>
    public (int, int) algorithm;

    /// <summary>
    /// 答案生成范围
    /// </summary>
    public (int, int) answerRange;

    //老鼠出现的频率
    private float countDown;
    //钱
    public int score;
    //正确次数
    public int CorrectNumberOfTimes;

    public override string Name
    {
        get
        {
            return "GameModel";
        }
    }


    /// <summary>
    /// 当前进行的关卡
    /// </summary>
    public int CurrentPlayLevelIndex
    {
        get
        {
            return m_CurrentPlayLevelIndex;
        }
    }




    public bool InitGame()
    {
        return true;
    }



    public void StartLevel(int levelIndex)
    {
        m_CurrentPlayLevelIndex = levelIndex;
    }




    public void InitGameModel()
    {
        // Each call reads values from a new GameParameter. Only the two speed range tuples are
        // copied, so ratUpSpeed, ratDownSpeed and their random ranges keep their old values.
        GameParameter gameParameter = new GameParameter();


        stage = 1;
        // Starting coins are read from the server once per initialisation, not kept in sync
        // afterwards.
        money = RequestManager.Instance.GetGoldNumber();
        rebornCost = gameParameter.RebornCost;
        score = 0;
        rebornTime = 0;

        life = gameParameter.Life;
        RatMaxCount = gameParameter.RatMaxCount;
        RatIncrCount = gameParameter.RatIncrCount;
        ratBoomRemainingTime = gameParameter.RatBoomRemainingTime;
        answerSpawnInterval = gameParameter.AnswerSpawnInterval;
        ratUpSpeedRange = gameParameter.RatUpSpeedRange;
        ratDownSpeedRange = gameParameter.RatDownSpeedRange;
        ratSpeedUp = gameParameter.RatSpeedUp;
        ratSpeedDown = gameParameter.RatSpeedDown;
        ratSpeedUpTime = gameParameter.RatSpeedUpTime;
        algorithm = gameParameter.Algorithm;
        answerRange = gameParameter.AnswerRange;
        ratStunTime = gameParameter.RatStunTime;

        // Clear keeps the same list object, so anything holding a reference sees it empty.
        answerList.Clear();

        // Unlike answerList, this gets a new list of the twelve lanes, 0 to 11. Earlier references
        // keep the old contents.
        postionMap = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

    }

}
