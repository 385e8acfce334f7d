/*
 * Drives the login scene (index 1). On entering it, the view wires the login and registration
 * panels, starts the decoration and music effects, and tries an automatic login. Typed values are
 * not read back from the fields: onValueChanged listeners copy them into the shared count,
 * password and confirmpassword fields. Login and registration then validate and send these values
 * through RequestManager. Results are shown on a message panel that appears at full opacity and
 * fades out after four seconds. A successful login animates the panel falling and then loads scene
 * 2.
 */
using QuataBex.NetWork;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILogin : View
{
    GameModel gameModel;
    private bool isLogin = false;
    private bool isRegist = false;

    private GameObject Pannel;
    private GameObject RegistPanel;
    private double phoneNum;

    /// <summary>
    /// Both panels' account and password listeners write into these same fields, so whichever field
    /// was typed in last sets their value.
    /// </summary>
    private string count;
    private string password;
    private string confirmpassword;


    private InputField RegistCount;
    private InputField RegistPassword;
    private InputField Registconfirmpassword;

    private GameObject messagePannel;

    public override string Name
    {
        get
        {
            return "UILogin";
        }
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");

    }

    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("UILogin处理事件");

        switch (eventName)
        {
            case "EnterScene":

                // Only the login scene wires these controls; other scene indices pass through
                // untouched.
                if ((data as SceneArgs).sceneIndex == 1)
                {
                    //loginpannel
                    Pannel = GameObject.Find("Panel");
                    //登录
                    Pannel.transform.Find("optBar").transform.Find("login").GetComponent<Button>().onClick.AddListener(delegate {
                        login();
                    });
                    //输入账号
                    Pannel.transform.Find("inputPannel").transform.Find("count").GetComponentInChildren<InputField>().onValueChanged.AddListener(delegate (string input) {
                        countInputing(input);
                    });
                    //输入密码
                    Pannel.transform.Find("inputPannel").transform.Find("password").GetComponentInChildren<InputField>().onValueChanged.AddListener(delegate (string input) {
                        passwordInputing(input);
                    });
                    //注册按钮
                    GameObject.Find("Panel").transform.Find("optBar").transform.Find("regist").GetComponent<Button>().onClick.AddListener(delegate {
                        regist();
                    });

                    //registpanel
                    RegistPanel = GameObject.Find("RegistPanel");
                    //确认注册
                    RegistPanel.transform.Find("optBar").transform.Find("regist").GetComponent<Button>().onClick.AddListener(delegate {
                        registConfirm();
                    });
                    //取消注册
                    RegistPanel.transform.Find("optBar").transform.Find("return").GetComponent<Button>().onClick.AddListener(delegate {
                        registCancel();
                    });
                    //输入账号

                    RegistPanel.transform.Find("inputPannel").transform.Find("count").transform.Find("InputField").GetComponent<InputField>().onValueChanged.AddListener(delegate (string input) {
                        countInputing(input);
                    });
                    //输入密码
                    RegistPanel.transform.Find("inputPannel").transform.Find("password").transform.Find("InputField").GetComponent<InputField>().onValueChanged.AddListener(delegate (string input) {
                        passwordInputing(input);
                    });//确认密码
                    RegistPanel.transform.Find("inputPannel").transform.Find("confirmpassword").transform.Find("InputField").GetComponent<InputField>().onValueChanged.AddListener(delegate (string confirmpassword) {
                        ConfirmPassword(confirmpassword);
                    });

                    //messagePannel
                    messagePannel = GameObject.Find("messagPannel");
                    //关闭messagePanel
                    messagePannel.SetActive(false);

                    //fall
                    Singleton<CyclicFall>.Instance.cyclicFall(GameObject.Find("bg").transform.Find("decoration0").GetComponent<Image>());
                    Singleton<CyclicFall>.Instance.cyclicFall(GameObject.Find("bg").transform.Find("decoration1").GetComponent<Image>());
                    Singleton<CyclicFall>.Instance.cyclicFall(GameObject.Find("bg").transform.Find("decoration2").GetComponent<Image>());
                    Singleton<CyclicFall>.Instance.cyclicFall(GameObject.Find("bg").transform.Find("decoration3").GetComponent<Image>());

                    // These registration fields are looked up before RegistPanel is hidden below.
                    // Looking them up after that would fail.
                    RegistCount = GameObject.Find("RegistPanel").transform.Find("inputPannel").transform.Find("count").transform.Find("InputField").GetComponent<InputField>();
                    RegistPassword = GameObject.Find("RegistPanel").transform.Find("inputPannel").transform.Find("password").transform.Find("InputField").GetComponent<InputField>();
                    Registconfirmpassword = GameObject.Find("RegistPanel").transform.Find("inputPannel").transform.Find("confirmpassword").transform.Find("InputField").GetComponent<InputField>();

                    RegistPanel.SetActive(false);

                    StartCoroutine(Music());

                    //初始化网络
                    RequestManager.Instance.Init();
                    //自动登录
                    if (RequestManager.Instance.AutoLogin())
                    {
                        Debug.Log("自动登录");
                        //登录成功
                        SceneManager.LoadScene(2);
                    }

                    SendEvent("InitSDK", null);
                }

                break;

               

        }
    }

    /// <summary>
    /// Public entry point, so other code can show a message without starting the coroutine itself.
    /// </summary>
    public void DisplayMessage(string message)
    {
        StartCoroutine(displayMessage(message));
    }
    /// <summary>
    /// Clearing both panels first wipes the typed values and input boxes, so every message also
    /// resets the forms.
    /// </summary>
    IEnumerator displayMessage(string message)
    {
        clearRegistPannel();
        clearLoginPannel();

        Debug.Log("display message\t" + message);
        messagePannel.SetActive(true);

        // Alpha is forced back to 1 on the image and the text, so a panel that faded out earlier
        // is fully visible again.
        messagePannel.GetComponent<Image>().color = new Color(messagePannel.GetComponent<Image>().color.r, messagePannel.GetComponent<Image>().color.g, messagePannel.GetComponent<Image>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().color = new Color(messagePannel.GetComponentInChildren<Text>().color.r, messagePannel.GetComponentInChildren<Text>().color.g, messagePannel.GetComponentInChildren<Text>().color.b, 1);
        messagePannel.GetComponentInChildren<Text>().text = message;
        yield return new WaitForSeconds(4);
        // After four seconds, the panel's image and text are handed to GraduallyInAndOut, which
        // runs the fade.
        Singleton<GraduallyInAndOut>.Instance.image = messagePannel.GetComponent<Image>();
        Singleton<GraduallyInAndOut>.Instance.text = messagePannel.GetComponentInChildren<Text>();
        Singleton<GraduallyInAndOut>.Instance.DecreaseAlpha();
        yield return null;
    }

    /// <summary>
    /// Plays the "start" effect at low volume and polls each frame until it ends. It then switches
    /// to the looping background track at 0.3 volume.
    /// </summary>
    IEnumerator Music()
    {
        Singleton<Game>.Instance.a_Sound.EffectMusicVolumn = 0.05f;
        Singleton<Game>.Instance.a_Sound.PlayEffectMusic("start");
        while (Singleton<Game>.Instance.a_Sound.IfEffectMusicPlaying())
        {
            yield return null;
        }
        Singleton<Game>.Instance.a_Sound.PlayBgMusic("loop");
        Singleton<Game>.Instance.a_Sound.BgMusicVolumn = 0.3f;
    }
    private void login()
    {
        // The account is read from the InputField's displayed Text child, while the password comes
        // from the value tracked by passwordInputing.
        string loginCount = Pannel.transform.Find("inputPannel").transform.Find("count").transform.Find("InputField").transform.Find("Text").GetComponent<Text>().text;

        // The password stays null until its field has been typed in, so pressing login before that
        // does nothing.
        if (loginCount != null && password != null)
        {
            //设置密码
            if (RequestManager.Instance.Login(loginCount, password))
            {
                // An account with an empty username gets a default name before moving on.
                if (RequestManager.Instance.GetUsername() == "")
                {
                    RequestManager.Instance.UpdateUserName("无名");
                }
                clearLoginPannel();
                //登录成功
                StartCoroutine(loadScene(2));
            }
            else
            {
                clearLoginPannel();
                DisplayMessage("账号或密码错误");
            }
        }
    }

    private void regist()
    {

        clearLoginPannel();
        clearRegistPannel();

        RegistPanel.SetActive(true);
    }

    private void registConfirm()
    {

        // The account sent to Register is the displayed text of the registration field, while
        // validation below checks the tracked count value.
        string registCount = RegistPanel.transform.Find("inputPannel").transform.Find("count").transform.Find("InputField").transform.Find("Text").GetComponent<Text>().text;
        string password1 = this.password;
        string count1 = this.count;
        // The tracked values are blanked before the checks, while the input boxes keep their text
        // until clearRegistPannel runs.
        this.password = "";
        this.count = "";
        // Example: account "ab1", password "abc123", confirmation "abc123". Both patterns match
        // and the two passwords are equal, so Register is called.
        if (countRegular(count1) && passwordRegular(password1))
        {
            //判断验证账号
            if (password1.Equals(confirmpassword))
            {
                  // Only a true result shows the success message, hides the panel and sets the
                  // default name. A false result shows nothing.
                  if(RequestManager.Instance.Register(registCount, password1)){
                    DisplayMessage("注册成功");
                    RegistPanel.SetActive(false);
                    RequestManager.Instance.UpdateUserName("无名英雄");
                    Debug.Log("注册&改名成功");
                }
                
            }
            else if (!password1.Equals(confirmpassword))
            {
                DisplayMessage("两次密码不一致，请重新确认");
                clearRegistPannel();

            }

        }
        // These two checks run after the branch above and independently of it, so an invalid
        // password and an invalid account each show their own message.
        if (!passwordRegular(password1))
        {
            DisplayMessage("密码格式不符合规范\n需要6~16位包含数字及字母的密码");
            clearRegistPannel();
        }
        if (!countRegular(count1))
        {
            DisplayMessage("账号格式不符合规范\n需要2~12位包含数字及字母的账号");

        }
    }

    private void registCancel()
    {

        closeRegistPannel();
    }

    private void clearRegistPannel()
    {
        count = "";
        password = "";
        confirmpassword = "";
        RegistCount.text = "";
        RegistPassword.text = "";
        Registconfirmpassword.text = "";
    }

    /// <summary>
    /// The panel is found by name, which works here because the cancel button sits on the active
    /// registration panel.
    /// </summary>
    private void closeRegistPannel()
    {
        clearRegistPannel();
        GameObject.Find("RegistPanel").SetActive(false);
    }

    private void clearLoginPannel()
    {
        // Clears the shared tracked values too, which also affects the registration panel.
        count = "";
        password = "";
        Pannel.transform.Find("inputPannel").transform.Find("count").transform.Find("InputField").GetComponent<InputField>().text = "";
        Pannel.transform.Find("inputPannel").transform.Find("password").transform.Find("InputField").GetComponent<InputField>().text = "";

    }

    IEnumerator loadScene(int index)
    {
        // The login panel is passed to GravitationalFall, and the 0.8 second wait gives it time to
        // fall before the load.
        Singleton<GravitationalFall>.Instance.gravitationFall(GameObject.Find("Panel").gameObject);

        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene(index);
    }

    private void passwordInputing(string input)
    {
        password = input;
    }

    private void countInputing(string input)
    {
        count = input;
    }

    private void ConfirmPassword(string confirmpassword)
    {
        this.confirmpassword = confirmpassword;
    }

    /// <summary>
    /// The two lookaheads require at least one digit and one ASCII letter, and `.{2,12}$` limits
    /// the length. For example, "a1" passes, while "abc" fails because it has no digit.
    /// IgnorePatternWhitespace lets the pattern's layout and # notes be ignored.
    /// </summary>
    private bool countRegular(string count)
    {
        string pattern = @"
    ^(?=.*[0-9])                    #必须包含数字
    (?=.*[a-zA-Z])                  #必须包含小写或大写字母
    .{2,12}$                        #至少2个字符，最多12个字符
    ";

        return Regex.IsMatch(count, pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
     }

    /// <summary>
    /// Same structure as countRegular but allowing 6 to 16 characters. For example, "abc123"
    /// passes, "abcdef" fails for lacking a digit, and "a1b" fails for being too short.
    /// </summary>
    private bool passwordRegular(string password)
    {
        
        string pattern = @"
    ^(?=.*[0-9])                    #必须包含数字
    (?=.*[a-zA-Z])                  #必须包含小写或大写字母
    .{6,16}$                        #至少6个字符，最多16个字符
    ";

        //IgnorePatternWhitespace - 忽略表达式中的非转义空白并启用由#标记的注释。
        return Regex.IsMatch(password, pattern, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
    }
}
