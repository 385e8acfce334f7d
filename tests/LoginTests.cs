/*
 * Covers registration, login, the fading error, a missing server, the saved login and the login
 * screen's sound and decorations. Play tests wait three seconds because the login screen appears
 * after about two; the last test runs the host in-process, so it sets the environment and starts
 * its own GameServer itself.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void RegistrationKeepsANewAccountAndRefusesATakenOne()
    {
        using Play play = new Play();
        play.Do("wait 3");
        Assert.Contains("display message\t注册成功", play.Register("abc123", "pass123", "pass123"));
        // Success closes the panel; the same account is then refused even with another password.
        Assert.DoesNotContain("RegistPanel/", play.Do("screen"));

        Assert.Contains("display message\t该手机号已被注册", play.Register("abc123", "pass456", "pass456"));
    }

    [Fact]
    public void RegistrationRefusesInputOutsideItsRules()
    {
        using Play play = new Play();
        play.Do("wait 3");
        Assert.Contains("两次密码不一致，请重新确认", play.Register("abc123", "pass123", "pass124"));
        // Limits by pairs: 13-character accounts fail and 12 pass, 17-character passwords fail and
        // 16 pass, 4 fail; abcdef fails at the length of the accepted abc123, so not for length.
        Assert.Contains("账号格式不符合规范", play.Register("abcdefghij123", "pass123", "pass123"));
        Assert.Contains("账号格式不符合规范", play.Register("abcdef", "pass123", "pass123"));
        Assert.Contains("密码格式不符合规范", play.Register("abc123", "pass567890abcdefg", "pass567890abcdefg"));
        Assert.Contains("密码格式不符合规范", play.Register("abc123", "pa12", "pa12"));
        Assert.Contains("注册成功", play.Register("abcdefghij12", "pass567890abcdef", "pass567890abcdef"));
    }

    [Fact]
    public void TheRightPasswordLogsInNamesTheAccountAndOpensTheStartMenu()
    {
        using Play play = new Play();
        play.Do("wait 3");
        play.Register("abc123", "pass123", "pass123");
        Assert.Contains("[toast] 欢迎abc123！", play.Login("abc123", "pass123"));
        // An account that never set a username gets the default name.
        Assert.Contains("\"无名\"", play.Ask("abc123", "pass123", "api/v1/user/username"));
        // The start menu replaces the login panel between 0.7 and 0.9 seconds after the tap.
        Assert.Contains("Panel/optBar/login", play.Do("wait 0.7", "screen"));
        Assert.Contains("UIStart/start [Button]", play.Do("wait 0.2", "screen"));
    }

    [Fact]
    public void AWrongLoginShowsAMessageThatFadesAndAnUntouchedPasswordDoesNothing()
    {
        using Play play = new Play();
        play.Do("wait 3");
        // With the password never typed, login prints only the two echoed commands; carriage
        // returns are removed so either line ending compares equal.
        Assert.Equal("> type Panel/inputPannel/count/InputField abc123\n> tap Panel/optBar/login\n",
            play.Do("type Panel/inputPannel/count/InputField abc123", "tap Panel/optBar/login").Replace("\r", ""));
        play.Register("abc123", "pass123", "pass123");
        play.Do("wait 6");
        // Wrong password and unknown account give the same message, still shown 3.9 seconds later
        // and at alpha 0.0 two seconds after that.
        Assert.Contains("display message\t账号或密码错误", play.Login("abc123", "pass124"));
        Assert.Contains("display message\t账号或密码错误", play.Login("abc124", "pass123"));
        Assert.Contains("messagPannel/Text: 账号或密码错误", play.Do("wait 3.9", "screen"));
        Assert.Contains("messagPannel/Text (alpha 0.0", play.Do("wait 2", "screen"));
    }

    [Fact]
    public void WithTheServerDownTheStartAndALoginReportTheFailure()
    {
        using Play play = new Play();
        // With the server gone before the first wait, version check and login must fail through
        // toasts and the message, not an exception.
        play.Server.Dispose();
        string shown = play.Do("wait 3") + play.Login("abc123", "pass123");
        Assert.DoesNotContain("[exception]", shown);
        Assert.Contains("[toast] 检查版本出错", shown);
        Assert.Contains("[toast] [ErrorOnLogin]", shown);
        Assert.Contains("display message\t账号或密码错误", shown);
    }

    [Fact]
    public void TheSavedLoginLetsTheNextStartStraightIn()
    {
        using Play play = new Play();
        play.Do("wait 3");
        play.Register("abc123", "pass123", "pass123");
        play.Login("abc123", "pass123");
        // Restart keeps the data folder, so the login saved there takes the new process to the
        // start menu unaided.
        play.Restart();
        string shown = play.Do("wait 3", "screen");
        Assert.Contains("自动登录", shown);
        Assert.Contains("UIStart/start [Button]", shown);
    }

    [Fact]
    public void TheLoginScreenPlaysTheStartEffectThenTheLoopWhileTheDecorationsFall()
    {
        int port = Play.FreePort();
        using GameServer server = new GameServer(port);
        Environment.SetEnvironmentVariable("GAME_SERVER", $"http://127.0.0.1:{port}/hit/");
        Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
        Scenes.Register();
        Host.Start();
        Host.Run(2.1f);
        // At 2.1 seconds the start effect plays at 0.05; a second later the loop clip plays at 0.3
        // and decoration3 sits lower than first read, and sixteen seconds on it is higher.
        Sound sound = Singleton<Sound>.Instance;
        Transform decoration = GameObject.Find("bg").transform.Find("decoration3");
        float top = decoration.localPosition.y;
        Assert.True(sound.IfEffectMusicPlaying());
        Assert.Equal(0.05f, sound.EffectMusicVolumn);

        Host.Run(1);
        AudioSource loop = sound.GetComponent<AudioSource>();
        Assert.Equal("loop", loop.clip.name);
        Assert.True(loop.isPlaying);
        Assert.Equal(0.3f, sound.BgMusicVolumn);
        Assert.True(decoration.localPosition.y < top);

        Host.Run(16);
        Assert.True(decoration.localPosition.y > top);
    }
}
