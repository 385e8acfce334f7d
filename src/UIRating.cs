/*
 * Builds the leaderboard in scene 4. On entering, it spawns a pooled "rating" row for each of the
 * first twenty entries of the rank list. Each row gets its name and score and is attached under
 * the list container. The player's own rank is shown, with a rank number of zero shown as
 * unranked. The return button drops the rating pool and loads scene 2. A Scrollbar and a Slider
 * are linked so that each mirrors the other inverted.
 */
using QuataBex.NetWork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRating : View
{
    GameModel gameModel;
    public override string Name
    {
        get
        {
            return "UILoading";
        }
    }


    private void Start()
    {

        Debug.Log("进入场景");
        gameModel = GetModel<GameModel>();
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");


    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("UILoading处理事件");

        switch (eventName)
        {
            case "EnterScene":

                // Only the leaderboard scene fills the list; other scene indices are ignored.
                if((data as SceneArgs).sceneIndex == 4)
                {
                    // The counter stops the loop once the twentieth row has been placed, so at
                    // most twenty rows are shown.
                    int i = 0;
                    foreach (var item in RequestManager.Instance.GetRankList())
                    {
                        Debug.Log(item.Score);
                        Debug.Log(item.UserName);
                        Singleton<Game>.Instance.a_ObjectPool.ResourcesDir = "Prefabs";
                        GameObject temp = Singleton<Game>.Instance.a_ObjectPool.Spawn("rating");

                        temp.transform.Find("userName").GetComponent<Text>().text = item.UserName;
                        temp.transform.Find("score").GetComponent<Text>().text = item.Score;
                        // The row is filled with text first and then attached under the "ratings"
                        // container.
                        temp.transform.SetParent(GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("ratinglist").transform.Find("ratings"));
                        
                        i++;
                        if(i>=20) break;
                    }



                    // A rank number of 0 is treated as not being on the board, and any other value
                    // is shown after the label.
                    if (RequestManager.Instance.GetRankNum() != 0)
                        GameObject.Find("bg").transform.Find("bg2").transform.Find("myRating").transform.Find("Text").GetComponent<Text>().text = "我的排名\t" + RequestManager.Instance.GetRankNum();
                    if (RequestManager.Instance.GetRankNum() == 0)
                        GameObject.Find("bg").transform.Find("bg2").transform.Find("myRating").transform.Find("Text").GetComponent<Text>().text = "未上榜";

                    GameObject.Find("bg").transform.Find("return").GetComponent<Button>().onClick.AddListener(delegate {
                        back();
                    });

                    GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("Scrollbar").GetComponent<Scrollbar>().onValueChanged.AddListener(delegate (float value) {

                        barToSlider( value);
                    
                    });
                        GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("Slider").GetComponent<Slider>().onValueChanged.AddListener(delegate (float value) {
                        sliderToBar(value);
                    });
                    // Setting the scrollbar to 1 after both listeners exist fires barToSlider,
                    // which sets the slider to 0. sliderToBar then writes 1 - 0 = 1 back, which
                    // matches the current value, so the exchange stops there.
                    GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("Scrollbar").GetComponent<Scrollbar>().value = 1;

                }
        
                break;
        }
    }

    /// <summary>
    /// The rating pool is removed before leaving, so a later visit spawns a fresh set of rows.
    /// </summary>
    void back()
    {
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("rating");
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// The two controls run in opposite directions. For example, a slider at 0.25 sets the
    /// scrollbar to 0.75.
    /// </summary>
    void sliderToBar(float value)
    {
        GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("Scrollbar").GetComponent<Scrollbar>().value = 1- value;

    }
    /// <summary>
    /// Inverse of sliderToBar. For example, a scrollbar at 1 puts the slider at 0.
    /// </summary>
    void barToSlider(float value)
    {
        GameObject.Find("bg").transform.Find("bg2").transform.Find("ratingBG").transform.Find("Slider").GetComponent<Slider>().value = 1 - value;

    }
}
