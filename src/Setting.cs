/*
 * A View that subscribes to difficulty, music and scene-entry events, caches the GameModel on
 * entering scenes 2 to 4, and raises a difficulty change when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : View
{
    GameModel gameModel = null;

    public override string Name
    {
        get
        {
            return "Setting";
        }
    }

    public override void RegisterAttentionEvent()
    {
        // ChangeDifficulty is registered, yet HandleEvent has no branch for it, so on arrival it
        // only reaches the log line.
        AttentionEventList.Add(EventArgs.ChangeDifficulty);
        AttentionEventList.Add(EventArgs.ChangeBackgroundMusic);
        AttentionEventList.Add(EventArgs.ChangeEffectMusic);
        AttentionEventList.Add(EventArgs.EnterScene);

    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("Setting处理事件");

        if (eventName == EventArgs.EnterScene)
        {
            var tempScene = (data as SceneArgs).sceneIndex;

            if (tempScene == 2 || tempScene == 3 || tempScene == 4)
            {
                gameModel = GetModel<GameModel>();
            }
        }
        else if (eventName == EventArgs.ChangeBackgroundMusic)
        {

        }
        else if (eventName == EventArgs.ChangeEffectMusic)
        {
        }

    }





    public void OnSettingButtonClicked()
    {




    }

    public void OnResumeButtonClicked()
    {

    }

    public void OnChangeDifficultyButtonClicked()
    {
        // No payload is sent; handlers get null data.
        SendEvent(EventArgs.ChangeDifficulty, null);
    }

}
