/*
 * Plays rounds through Play and checks the screen dump: answering, losing lives, reviving with
 * coins, settling and pausing. Answer computes the shown question so a test can tap the right
 * number; the last test runs the question generator in-process.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    [Fact]
    public void TheStartMenuOpensTheGameAndTheLeaderboard()
    {
        using Play play = new Play();
        play.LogIn();
        Assert.Contains("question: ", play.Do("tap start", "wait 0.1", "screen"));
        // Pause then exit returns to the start menu, whose rating button opens the leaderboard.
        play.Do("tap pause", "tap pausePannel/bg/exit", "wait 0.1");
        Assert.Contains("bg/return [Button]", play.Do("tap rating", "wait 0.1", "screen"));
    }

    [Fact]
    public void RightAnswersScoreAddCrittersAndClearTheStageAndAWrongOneSpeedsUp()
    {
        using Play play = new Play();
        play.LogIn();
        play.Do("tap start", "wait 0.1");
        // Four right answers give score 6, step (3/3) of the first stage and three answer buttons.
        for (int i = 0; i < 4; i++) Assert.Contains("正确", play.Do("tap " + play.Answer()));
        string screen = play.Do("screen");
        Assert.Contains("background/score: 6", screen);
        Assert.Contains("background/stage/number: (3/3)", screen);
        Assert.Equal(3, Regex.Matches(screen, @"answerS/answer\(Clone\)/Text").Count);

        int answer = play.Answer();
        // Finds, in the screen read before, an answer not starting with the right number and taps
        // its first digit; if all shown answers are right, this step is skipped.
        Match wrong = Regex.Match(screen, @"answer\(Clone\)/Text: (?!" + answer + @"\b)(\d)");
        if (wrong.Success)
        {
            Assert.Contains("加速", play.Do("tap " + wrong.Groups[1].Value));
            play.Do("wait 2.1");
        }

        // Two more clear the stage and open stage 2 at (1/5); one more makes the score 17.
        for (int i = 0; i < 2; i++) play.Do("tap " + play.Answer());
        screen = play.Do("screen");
        Assert.Contains("background/stage: 关卡 2", screen);
        Assert.Contains("background/stage/number: (1/5)", screen);
        play.Do("tap " + play.Answer());
        Assert.Contains("background/score: 17", play.Do("screen"));
    }

    [Fact]
    public void MissedCrittersTurnDownCostLivesAndExplodeUntilTheGameIsOver()
    {
        using Play play = new Play();
        play.LogIn();
        // Left alone for 60 seconds, critters explode until the game ends; the first revive asks
        // one coin, and nothing explodes in the next 20 seconds.
        string played = play.Do("tap start", "wait 60");
        Assert.Contains("boom", played);
        Assert.Contains("游戏结束", played);
        Assert.Contains("gameover/Gameover/Text: 是否复活（需要1个猫币)", play.Do("screen"));
        Assert.DoesNotContain("boom", play.Do("wait 20"));
    }

    [Fact]
    public void ARevivePaysTwoToTheNCoinsAndGoesOnOrSaysTooFew()
    {
        using Play play = new Play(coins: 1);
        // Starting with one coin: the revive leaves 0, the next game over asks two, and the tap
        // then reports too few coins.
        play.LogIn();
        play.Do("tap start", "wait 60");
        play.Do("tap reborn", "wait 0.1");
        Assert.DoesNotContain("gameover/", play.Do("screen"));
        Assert.Contains("\"goldNumber\":0", play.Ask("abc123", "pass123", "api/v1/user/goldNumber"));

        Assert.Contains("是否复活（需要2个猫币)", play.Do("wait 60", "screen"));
        Assert.Contains("messagPannel/Text: 猫币不足", play.Do("tap reborn", "screen"));
    }

    [Fact]
    public void SettlingShowsTheScoreAndSendsItToTheLeaderboard()
    {
        using Play play = new Play();
        play.LogIn();
        play.Do("tap start", "wait 0.1");
        // One right answer then a lost game settles at 1, which the rank list holds as the string
        // "1".
        play.Do("tap " + play.Answer(), "wait 60", "tap settle");
        Assert.Contains("settlement/score: 1", play.Do("screen"));
        Assert.Contains("\"score\":\"1\"", play.Ask("abc123", "pass123", "api/v1/rank/rankList"));
        Assert.Contains("UIStart/start [Button]", play.Do("tap return", "wait 0.1", "screen"));
    }

    [Fact]
    public void PauseFreezesContinueGoesOnAndExitStartsAfresh()
    {
        using Play play = new Play();
        play.LogIn();
        play.Do("tap start", "wait 0.1");
        play.Do("tap " + play.Answer(), "tap pause");
        Assert.Contains("pausePannel/bg/continue [Button]", play.Do("screen"));
        // Thirty paused seconds bring no explosion; after exit a new game starts at score 0, step
        // (1/3), one answer button, though one answer was scored before.
        Assert.DoesNotContain("boom", play.Do("wait 30"));
        play.Do("tap pausePannel/bg/continue");
        Assert.DoesNotContain("pausePannel/", play.Do("screen"));
        play.Do("tap pause", "tap pausePannel/bg/exit", "wait 0.1");
        string screen = play.Do("tap start", "wait 0.1", "screen");
        Assert.Contains("background/score: 0", screen);
        Assert.Contains("background/stage/number: (1/3)", screen);
        Assert.Single(Regex.Matches(screen, @"answerS/answer\(Clone\)/Text"));
    }

    [Fact]
    public void TheQuestionAnswersItsNumberForEveryOperator()
    {
        Text question = new GameObject("question").AddComponent<Text>();
        for (int number = 1; number <= 9; number++)
        {
            for (int sign = 0; sign < 4; sign++)
            {
                // Passes sign with sign + 1 for sign 0 to 3; the call must write the question into
                // the Text made above and set trueAnswer, and the parsed expression, divided as
                // whole numbers, must equal number.
                Tools.RandomForAlgorithm(sign, sign + 1, number);
                Match m = Regex.Match(question.text, @"^(\d+)([X+\-÷])(\d+)=\?$");
                int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[3].Value);
                Assert.Equal(number, m.Groups[2].Value switch { "X" => a * b, "+" => a + b, "-" => a - b, _ => a / b });
                Assert.Equal(number, Singleton<PlayerManager>.Instance.trueAnswer);
            }
        }
        Object.Destroy(question.gameObject);
    }
}
