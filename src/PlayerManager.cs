/*
 * Binds the in-game HUD at start: finds score, progress, pause, game-over and settlement widgets
 * by name, wires the pause and continue buttons, and hides the panels. Pausing freezes scaled time
 * and shows the pause panel; continuing reverses both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerManager : Singleton<PlayerManager>
{
    //正确的答案
    public int trueAnswer;
    //对战成绩（当前一轮游戏的成绩）
    public Text Score;
    //关卡进度
    public Text RatNum;
    //游戏失败的时候的图片界面
    public Image gameover;
    //游戏胜利的时候的图片界面
    public Image settlement;
    //暂停面板
    public Image pausePannel;
    //分享的按钮
    public Button share;
    //暂停按钮
    public Button pause;
    //继续按钮
    public Button continuE;

    /// <summary>
    /// Loading
    /// </summary>
    void Start()
    {
        Debug.Log("PM");
        //获取Text值
        Score = GameObject.Find("background").transform.Find("score").GetComponentInChildren<Text>();
        // GameObject.Find returns only active objects, so these panels must be active in the scene
        // when Start runs.
        gameover = GameObject.Find("gameover").GetComponent<Image>();
        settlement = GameObject.Find("settlement").GetComponent<Image>();
        share = settlement.transform.Find("QQShareBtn").GetComponent<Button>();
        pausePannel = GameObject.Find("pausePannel").GetComponent<Image>();
        continuE = pausePannel.gameObject.transform.Find("bg").Find("continue").GetComponent<Button>();

        //获取关卡进度
        RatNum = GameObject.Find("background").transform.Find("stage").transform.Find("number").GetComponentInChildren<Text>();


        //暂停按钮
        pause = GameObject.Find("pause").GetComponent<Button>();
        pause.onClick.AddListener(() =>
        {
            Pause();
        });
        //继续按钮
        continuE.onClick.AddListener(() =>
        {
            Continue();
        });


        //初始化图片界面
        gameover.gameObject.SetActive(false);
        // Hidden only after lookup, since inactive ones could not be found by name.
        settlement.gameObject.SetActive(false);
        pausePannel.gameObject.SetActive(false);

        // display stage progress
        RatNum.GetComponent<Text>().text = "(1/3)";



    }


    private void Pause()
    {
        Debug.Log("暂停");
        // A timeScale of 0 stops scaled-time movement, physics and WaitForSeconds; UI input keeps
        // working, so Continue can still be clicked.
        Time.timeScale = 0;
        //点击暂停出现暂停面板
        pausePannel.gameObject.SetActive(true);
    }

    private void Setting()
    {

    }


    private void CloseSettingPannel()
    {

    }


    private void Continue()
    {
        // Back to normal speed, not to any speed set before pausing.
        Time.timeScale = 1;
        pausePannel.gameObject.SetActive(false);
    }

}
