/*
 * Handles the game-over and settlement buttons once scene 3 is entered. The reborn, settle and
 * return buttons and the message panel are found by name, the panel is hidden, and each button
 * gets its handler. Settle shows and submits the score. Reborn pays 2^rebornTime coins to revive
 * every active rat and unpause. ReturnToTitle clears the pools and loads scene 2. A failed Reborn
 * shows a message for two seconds before GraduallyInAndOut takes over the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using QuataBex.NetWork;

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
                // Hidden at once; displayMessage shows it again when a reborn cannot be paid.
                messagePannel.SetActive(false);

                settle.onClick.AddListener(delegate { Settle(); });
                reborN.onClick.AddListener(delegate { Reborn(); });
                returN.onClick.AddListener(delegate { ReturnToTitle(); });
            }
        }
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
        // The price doubles with each reborn: 1, 2, 4, 8 coins for rebornTime 0 to 3.
        int rebornGold = (int)System.Math.Pow(2f, gameModel.rebornTime);
        Debug.Log(gameModel.rebornTime);
        Debug.Log(rebornGold);
        // Coins are checked and charged through RequestManager, and rebornTime rises only after
        // the charge.
        if (RequestManager.Instance.GetGoldNumber() >= rebornGold)
        {
            RequestManager.Instance.UpdateGoldNumber(-rebornGold);
            gameModel.rebornTime++;
            foreach (GameObject rat in Singleton<Game>.Instance.a_ObjectPool.ChoosePool("answer").ChooseGameObjects())
            {
                if (rat.activeSelf)
                {
                    // doReborn spares each rat one "down" touch. reverseRat runs as a coroutine on
                    // this manager, not on the rat.
                    rat.GetComponent<Answer>().doReborn = true;
                    rat.GetComponent<Answer>().canMove = true;
                    StartCoroutine(rat.GetComponent<Answer>().reverseRat());

                }
            }

            Singleton<PlayerManager>.Instance.gameover.gameObject.SetActive(false);
            // Undoes the pause set when life reached zero.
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
    /// <summary>
    /// This runs while scaled time is paused after game over, so the two-second hold uses
    /// WaitForSecondsRealtime. Alpha is set back to 1 first so the panel is fully visible, whatever
    /// alpha it was left at.
    /// </summary>
    IEnumerator displayMessage(string message)
    {
        Debug.Log("display message\t" + message);
        messagePannel.SetActive(true);
        messagePannel.GetComponent<Image>().color = new Color(messagePannel.GetComponent<Image>().color.r, messagePannel.GetComponent<Image>().color.g, messagePannel.GetComponent<Image>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().color = new Color(messagePannel.GetComponentInChildren<Text>().color.r, messagePannel.GetComponentInChildren<Text>().color.g, messagePannel.GetComponentInChildren<Text>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().text = message;
        yield return new WaitForSecondsRealtime(2f);
        // The panel's image and text are handed to the GraduallyInAndOut singleton, and
        // DecreaseAlpha then works on them.
        Singleton<GraduallyInAndOut>.Instance.image = messagePannel.GetComponent<Image>();
        Singleton<GraduallyInAndOut>.Instance.text = messagePannel.GetComponentInChildren<Text>();
        Singleton<GraduallyInAndOut>.Instance.DecreaseAlpha();
        yield return null;

    }


}
