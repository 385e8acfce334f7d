/*
 * Start-screen view that handles no events; its button handlers load build index 3 (the game) and
 * index 4 (the rating list).
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 开始界面（场景2）：按钮进入游戏或排行榜
/// </summary>
public class UIStart : View
{
    public override string Name
    {
        get
        {
            return Consts.V_UIStart;
        }
    }

    public override void HandleEvent(string eventName, object data)
    {
    }

    public void OnStartButtonClicked()
    {
        SceneManager.LoadScene(3);
    }

    public void OnRatingButtonClicked()
    {
        SceneManager.LoadScene(4);
    }
}
