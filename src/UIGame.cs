/*
 * Sets up and tears down the game scene (index 3) in response to scene and revive events. On
 * entering, it resumes time, resets the game model, and primes the object pool with an initialised
 * "answer" and "boom". It also wires the pause panel's exit button and finds the score text. A
 * successful revive hides the game-over panel, and leaving the scene or pressing exit clears the
 * model's answer list.
 */
using QuataBex.NetWork;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGame : View
{
    private GameModel gameModel;
    private Button exit;

    //当前数字是否正确，YES：true NO：false
    public int trueAnswer = 0;
    //当前得分
    public Text Score;
    //结算面板
    public Image gameover;
    public Image settlement;
    public Image pausePannel;
    //暂停界面按钮
    public Button returN,reborN,settle,share,pause,continuE,setting;
    //一排数字的位置代号
    public List<int> postionMap = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

    public override string Name
    {
        get
        {
            return "UIGame";
           
        }
    }

    /// <summary>
    /// HandleEvent below acts only on these three event names.
    /// </summary>
    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");
        AttentionEventList.Add("Reborn");
        AttentionEventList.Add("ExitScene");
    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("进入UIGame处理时间");

        switch (eventName)
        {
            case "EnterScene":

                // The data is cast with `as`, and any scene index other than 3 is ignored, so this
                // view only prepares the game scene.
                if ((data as SceneArgs).sceneIndex == 3)
                {
                    Time.timeScale = 1;

                    gameModel = GetModel<GameModel>();
                    gameModel.InitGameModel();
                    //挂载answer
                    Singleton<Game>.Instance.a_ObjectPool.ResourcesDir = "Prefabs";

                    Singleton<Game>.Instance.a_ObjectPool.Spawn("answer").GetComponent<Answer>().init();

                    // The boom is spawned only so that init runs, and is then handed straight back
                    // to the pool with Unspawn.
                    GameObject boomObject = Singleton<Game>.Instance.a_ObjectPool.Spawn("boom");
                    boomObject.GetComponent<boom>().init();
                    Singleton<Game>.Instance.a_ObjectPool.Unspawn(boomObject);

                    // GameObject.Find only returns active objects, so the pause panel must be
                    // active when this scene is entered.
                    exit = GameObject.Find("pausePannel").transform.Find("bg").transform.Find("exit").GetComponent<Button>();
                    exit.onClick.AddListener(delegate{
                        returnToStart();
                    });

                    Score = GameObject.Find("background").transform.Find("score").GetComponentInChildren<Text>();
                    
                }
            
                break;

            case "Reborn":

                // For this event the data is a string, and only "success" triggers the revive.
                if ((data as string).Equals("success"))
                {
                    //复活成功：关闭结束面板，恢复时间
                    Singleton<PlayerManager>.Instance.gameover.gameObject.SetActive(false);
                    Time.timeScale = 1;
                }

                break;

            case "ExitScene":
                if ((data as SceneArgs).sceneIndex == 3)
                {
                    Time.timeScale = 1;

                    gameModel = GetModel<GameModel>();
                    gameModel.answerList.Clear();
                }

                break;

        }
    }

  

    private void returnToStart()
    {
        gameModel = GetModel<GameModel>();
        gameModel.score = 0;
        gameModel.answerList.Clear();

        // Time is restored before the scene change so the start scene does not load paused or
        // slowed.
        if (Time.timeScale != 1) Time.timeScale = 1;

        // Both pools are dropped so the next game scene starts with fresh "answer" and "boom"
        // pools.
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("answer");
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("boom");

        Singleton<PlayerManager>.Instance.pausePannel.gameObject.SetActive(false);
        SceneManager.LoadScene(2);
    }
}
