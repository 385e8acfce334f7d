// The host's part: builds scenes 0 to 4, the prefabs and the blank clips as the editor would have
// held them (see README.md), with the game's own components on them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register only registers the clips and the three prefabs with Resources; each scene is handed to
/// SceneManager as a method that builds that scene's objects, in the order 00_Loading to 04_Rating.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The path Sound.PlayEffectMusic builds from the Consts directories and a name has to
        // resolve to one of these keys, for example "die" from Game.Die.
        foreach (string clip in new[] { "start", "ClickCorrectRat", "ClickWrongRat", "RatBoom", "changeStage", "die" })
        {
            // 44100 samples at 44100 Hz on one channel makes each effect a one-second mono clip.
            Resources.Register("Sounds/EffectMusic/" + clip, AudioClip.Create(clip, 44100, 1, 44100, false));
        }
        // 44100 * 30 = 1,323,000 samples, so the looping background clip lasts thirty seconds.
        Resources.Register("Sounds/BgMusic/loop", AudioClip.Create("loop", 44100 * 30, 1, 44100, false));

        // Program's "tap NUMBER" finds an active Answer whose child Text equals the number and
        // taps its Button, so this prefab needs both components and the Text child.
        GameObject answer = Prefab("answer", typeof(Button), typeof(Animator), typeof(Collider), typeof(Answer));
        // A 50 by 80 box around each answer.
        answer.GetComponent<Collider>().size = new Vector3(50, 80, 1);
        Label("Text", answer, "");
        // The boom prefab pairs the game's boom component with a 1.3 by 1.3 collider.
        GameObject boomer = Prefab("boom", typeof(boom), typeof(Collider));
        boomer.GetComponent<Collider>().size = new Vector3(1.3f, 1.3f, 1);
        GameObject rating = Prefab("rating");
        Label("userName", rating, "");
        Label("score", rating, "");

        // Game sits in scene 0 and calls DontDestroyOnLoad in its Awake, so later scenes do not
        // build another one.
        SceneManager.AddScene("00_Loading", () =>
        {
            Make("Game", null, typeof(Game));
            Make("UILoading", null, typeof(UILoading));
        });
        SceneManager.AddScene("01_LogIn", LogIn);
        SceneManager.AddScene("02_Start", () =>
        {
            UIStart start = Make("UIStart", null, typeof(UIStart)).GetComponent<UIStart>();
            // UIStart's handlers load scenes 3 and 4 by build index, so both buttons depend on the
            // order of the AddScene calls.
            Button("start", start.gameObject).onClick.AddListener(start.OnStartButtonClicked);
            Button("rating", start.gameObject).onClick.AddListener(start.OnRatingButtonClicked);
            Make("test", null, typeof(test));
            Button("screenShoot", null);
        });
        SceneManager.AddScene("03_Game", Play);
        SceneManager.AddScene("04_Rating", () =>
        {
            Make("UIRating", null, typeof(UIRating));
            GameObject bg = Make("bg", null);
            Button("return", bg);
            GameObject bg2 = Make("bg2", bg);
            Label("Text", Make("myRating", bg2), "");
            GameObject ratingBG = Make("ratingBG", bg2);
            Make("ratings", Make("ratinglist", ratingBG));
            Make("Scrollbar", ratingBG, typeof(Scrollbar));
            Make("Slider", ratingBG, typeof(Slider));
        });
    }

    private static void LogIn()
    {
        Make("UILogin", null, typeof(UILogin));
        // The login and register panels both use the child names optBar, inputPannel, count and
        // password, so a path has to start at Panel or RegistPanel, for example
        // "Panel/inputPannel/count/InputField".
        GameObject panel = Make("Panel", null, typeof(Image));
        GameObject bar = Make("optBar", panel);
        Button("login", bar);
        Button("regist", bar);
        GameObject inputs = Make("inputPannel", panel);
        Field(Make("count", inputs));
        Field(Make("password", inputs));

        GameObject regist = Make("RegistPanel", null, typeof(Image));
        bar = Make("optBar", regist);
        Button("regist", bar);
        Button("return", bar);
        inputs = Make("inputPannel", regist);
        Field(Make("count", inputs));
        Field(Make("password", inputs));
        Field(Make("confirmpassword", inputs));

        Label("Text", Make("messagPannel", null, typeof(Image)), "");
        GameObject bg = Make("bg", null);
        for (int i = 0; i < 4; i++)
        {
            GameObject decoration = Make("decoration" + i, bg, typeof(Image));
            // The four decorations step diagonally: i = 0 sits at (-400, 600) and i = 3 at (-400 +
            // 750, 600 - 1200) = (350, -600).
            decoration.transform.localPosition = new Vector3(-400 + 250 * i, 600 - 400 * i, 0);
            ((RectTransform)decoration.transform).sizeDelta = new Vector2(200, 200);
        }
    }

    private static void Play()
    {
        Make("UIGame", null, typeof(UIGame));
        Make("AnswerManager", null, typeof(AnswerManager));
        Make("PlayerManager", null, typeof(PlayerManager));
        AdTest ad = Make("AdTest", null, typeof(AdTest)).GetComponent<AdTest>();

        GameObject background = Make("background", null);
        Label("score", background, "0");
        // "number" is a child of the "stage" label, and the 3 in "(0/3)" equals
        // GameParameter.RatMaxCount's default.
        Label("number", Label("stage", background, "关卡 1").gameObject, "(0/3)");
        // Tools.RandomForAlgorithm finds "question" by name and writes the question into the Text
        // that GetComponentInChildren returns, which is the label's own Text here.
        Label("question", null, "");
        Make("answerS", null);
        // "up" sits at y = 420 and "down" at y = -440; both become 800 by 40 bars below.
        Make("up", null, typeof(Collider)).transform.localPosition = new Vector3(0, 420, 0);
        Make("down", null, typeof(Collider)).transform.localPosition = new Vector3(0, -440, 0);
        // GameObject.Find only works here because both objects were just made as active roots.
        GameObject.Find("up").GetComponent<Collider>().size = new Vector3(800, 40, 1);
        GameObject.Find("down").GetComponent<Collider>().size = new Vector3(800, 40, 1);

        Button("pause", null);
        GameObject pauseBg = Make("bg", Make("pausePannel", null, typeof(Image)));
        Button("continue", pauseBg);
        Button("exit", pauseBg);

        GameObject gameover = Make("gameover", null, typeof(Image));
        Label("Text", Make("Gameover", gameover), "");
        Button("reborn", gameover);
        Button("settle", gameover);
        // The ad buttons are wired here; the other buttons in this scene get no listener from this
        // method.
        Button("adInit", gameover).onClick.AddListener(ad.Init);
        Button("adShow", gameover).onClick.AddListener(ad.Show);

        GameObject settlement = Make("settlement", null, typeof(Image));
        Button("QQShareBtn", settlement);
        Label("score", settlement, "0");
        Button("return", settlement);

        // The login scene also has a root "messagPannel" with a Text child.
        Label("Text", Make("messagPannel", null, typeof(Image)), "");
    }

    /// <summary>
    /// SetParent with false keeps the local position and scale as they are, instead of adjusting
    /// them to keep the object's world placement.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button Button(string name, GameObject parent)
    {
        return Make(name, parent, typeof(Button)).GetComponent<Button>();
    }

    /// <summary>An InputField child named "InputField" that shows its text in a child Text.</summary>
    private static void Field(GameObject parent)
    {
        // InputField shows its text through textComponent, so the child Text is made first and
        // then assigned; Program's "type" command writes InputField.text.
        InputField field = Make("InputField", parent, typeof(InputField)).GetComponent<InputField>();
        field.textComponent = Label("Text", field.gameObject, "");
    }

    /// <summary>A prefab is saved inactive: the pool activates each copy it makes.</summary>
    private static GameObject Prefab(string name, params Type[] components)
    {
        // The prefab itself never enters a pool's list, and ObjectPool.Spawn loads ResourcesDir +
        // "/" + name, so ResourcesDir must be "Prefabs" to reach these keys.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        Resources.Register("Prefabs/" + name, go);
        return go;
    }
}
