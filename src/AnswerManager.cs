using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using QuataBex.NetWork;

/// <summary>
/// Scene 3 controller for the settle, revive and return buttons and the question text.
/// </summary>
public class AnswerManager : View
{
    List<GameObject> RatList = new List<GameObject>();
    List<int> Answerlist = new List<int>();
    List<int> PositionList = new List<int>();

    GameModel gameModel;

    public Button returN;
    public Button reborN;
    public Button settle;
    public GameObject messagePannel;

    private int LastAnswer;
    public int trueAnswer;
    private int LastPosition;
    public override string Name
    {
        get
        {
            return "AnswerManager";
        }
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");
    }
    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "EnterScene")
        {
            if ((data as SceneArgs).sceneIndex == 3)
            {
                Debug.Log("answerManager");
                gameModel = GetModel<GameModel>();
                reborN = GameObject.Find("reborn").GetComponent<Button>();
                settle = GameObject.Find("settle").GetComponent<Button>();
                returN = GameObject.Find("return").GetComponent<Button>();
                messagePannel = GameObject.Find("messagPannel");
                messagePannel.SetActive(false);

                // Listeners are added on each scene-3 entry event.
                settle.onClick.AddListener(delegate { Settle(); });
                reborN.onClick.AddListener(delegate { Reborn(); });
                returN.onClick.AddListener(delegate { ReturnToTitle(); });
            }
        }
    }

    /// <summary>
    /// Builds a question "a op b=?" whose result is number; rectify picks ×, +, - or ÷ (rangeMax
    /// excluded) and retries until a branch accepts.
    /// </summary>
    private void RandomForAlgorithm(int rangeMin, int rangeMax, int number)//生成随机式
    {
        int rectify = 0;
        bool judge = false;
        int first = 0, second = 0;
        string sign = "";

        while (!judge)
        {
            rectify = UnityEngine.Random.Range(rangeMin, rangeMax);
            switch (rectify)
            {
                case 0:
                    {
                        // A decomposition list of exactly two entries is checked so both stay
                        // single digits before use.
                        if (MathTools.IfCanBeDecomposed(number).Count != 2)
                        {
                            first = MathTools.IfCanBeDecomposed(number)[UnityEngine.Random.Range(0, MathTools.IfCanBeDecomposed(number).Count)];
                            second = number / first;
                            sign = "X";
                            Singleton<PlayerManager>.Instance.trueAnswer = number;
                            judge = true;
                        }
                        else
                        {
                            bool valid = true;
                            for (int i = 0; i < 2; i++)
                            {
                                if (MathTools.IfCanBeDecomposed(number)[i] > 9)
                                {
                                    valid = false;
                                }

                            }
                            if (valid)
                            {
                                first = MathTools.IfCanBeDecomposed(number)[0];
                                second = number / first;
                                sign = "X";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                            break;
                        }
                        break;
                    }

                case 1:
                    {
                        // Range excludes number, so first is 1..number-1; with number 1 it returns
                        // 1 and second is 0.
                        first = UnityEngine.Random.Range(1, number);
                        second = number - first;
                        sign = "+";
                        Singleton<PlayerManager>.Instance.trueAnswer = number;
                        judge = true;
                        break;
                    }
                case 2:
                    {
                        // first is number..9, so the difference stays within a single digit; 3
                        // gives e.g. 7-4.
                        first = UnityEngine.Random.Range(number, 10);
                        second = first - number;
                        sign = "-";
                        Singleton<PlayerManager>.Instance.trueAnswer = number;
                        judge = true;
                        break;
                    }
                case 3:
                    {
                        if (MathTools.IfCanBeDecomposed(number).Count != 2)
                        {
                            while (second > 9 || first == 0)//属于非法的取值，因为在十格范围内无法达到此运算符
                            {
                                // Picks a dividend up to 81 and rounds it down to a multiple of
                                // number; 17 with number 5 gives 15÷5.
                                first = UnityEngine.Random.Range(number, 82);
                                if (first % number == 0)
                                {
                                    second = first / number;
                                }
                                else
                                {
                                    first -= (first % number);
                                    second = first / number;
                                }
                                sign = "÷";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                        }
                        else
                        {
                            bool valid = true;
                            for (int i = 0; i < 2; i++)
                            {
                                if (MathTools.IfCanBeDecomposed(number)[i] > 9)
                                {
                                    valid = false;
                                }

                            }
                            if (valid)
                            {
                                first = MathTools.IfCanBeDecomposed(number)[1];
                                second = first / number;
                                sign = "÷";
                                Singleton<PlayerManager>.Instance.trueAnswer = number;
                                judge = true;
                            }
                        }

                        break;
                    }
            }
        }

        GameObject.Find("question").GetComponentInChildren<Text>().text = first + sign + second + "=?";
        Debug.Log(first + sign + second + "=" + number);
    }

    public void Settle()
    {
        gameModel.answerList.Clear();
        Singleton<PlayerManager>.Instance.settlement.gameObject.SetActive(true);
        Singleton<PlayerManager>.Instance.settlement.transform.Find("score").GetComponentInChildren<Text>().text = gameModel.score.ToString();
        QuataBex.NetWork.RequestManager.Instance.UpdateRankList(gameModel.score.ToString());
        gameModel.score = 0;
    }

    public void Reborn()
    {
        Debug.Log("尝试复活");
        // Same doubling price as the game-over text: 2^rebornTime coins.
        int rebornGold = (int)System.Math.Pow(2f, (double)(gameModel.rebornTime));
        Debug.Log(gameModel.rebornTime);
        Debug.Log(rebornGold);
        if (RequestManager.Instance.GetGoldNumber() >= rebornGold)
        {
            RequestManager.Instance.UpdateGoldNumber(-rebornGold);
            gameModel.rebornTime++;
            foreach (GameObject rat in Singleton<Game>.Instance.a_ObjectPool.ChoosePool("answer").ChooseGameObjects())
            {
                if (rat.activeSelf)
                {
                    rat.GetComponent<Answer>().doReborn = true;
                    rat.GetComponent<Answer>().canMove = true;
                    // Every active critter turns upward and ignores the "down" trigger until it
                    // next reaches "up".
                    StartCoroutine(rat.GetComponent<Answer>().reverseRat());

                }
            }

            Singleton<PlayerManager>.Instance.gameover.gameObject.SetActive(false);
            Time.timeScale = 1;

        }
        else
        {
            Debug.Log("猫币不足");
            StartCoroutine(displayMessage("猫币不足"));
        }
    }

    private void ReturnToTitle()
    {
        Debug.Log("返回开始界面");
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("answer");
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("boom");
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
    IEnumerator displayMessage(string message)
    {
        Debug.Log("display message\t" + message);
        messagePannel.SetActive(true);
        messagePannel.GetComponent<Image>().color = new Color(messagePannel.GetComponent<Image>().color.r, messagePannel.GetComponent<Image>().color.g, messagePannel.GetComponent<Image>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().color = new Color(messagePannel.GetComponentInChildren<Text>().color.r, messagePannel.GetComponentInChildren<Text>().color.g, messagePannel.GetComponentInChildren<Text>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().text = message;
        // Realtime wait, since the game is frozen at timeScale 0 while this panel shows.
        yield return new WaitForSecondsRealtime(2f);
        Singleton<GraduallyInAndOut>.Instance.image = messagePannel.GetComponent<Image>();
        Singleton<GraduallyInAndOut>.Instance.text = messagePannel.GetComponentInChildren<Text>();
        Singleton<GraduallyInAndOut>.Instance.DecreaseAlpha();
        yield return null;

    }


}
