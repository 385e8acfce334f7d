/*
 * Drives one pooled answer object ("rat"). Each rat carries a number, climbs from the bottom at a
 * random speed, turns down on touching "up", and costs a life if it reaches "down". Tapping it
 * compares its number with PlayerManager.trueAnswer: a hit scores, gives the rat a new number and
 * slows it, while a miss speeds it up. Every rat works on the same GameModel state: answerList for
 * live numbers, postionMap for free lanes, and score, stage and life. After a rat turns, a
 * countdown spawns a blast that kills any rat it touches and spawns a replacement. Filling
 * RatMaxCount clears the stage, and zero life pauses time until a reborn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Answer : View
{
    /// <summary>
    /// Game state from GetModel, fetched again in init. Its answerList holds the numbers of every
    /// live rat, not just this one, which is why spawnAnswer compares its count with RatMaxCount.
    /// </summary>
    private GameModel gameModel;

    private Animator animator;

    /// <summary>
    /// The number this rat shows. click and killed read it back from the child Text label, not from
    /// this field.
    /// </summary>
    int number;

    /// <summary>
    /// Vertical speed: positive moves up and negative moves down, and slowRat clamps each sign
    /// separately. Update moves 0.5 × speed × 60 × deltaTime per frame, so a speed of 2 climbs
    /// about 60 units a second.
    /// </summary>
    public float speed;
    /// <summary>
    /// Per-spawn base speeds, drawn in init from GameModel ranges. After each slow-down or
    /// speed-up, speed returns to one of these.
    /// </summary>
    private float RatActualUpSpeed;
    private float RatActualDownSpeed;

    /// <summary>
    /// Set by a reborn so that touching "down" costs no life. It is cleared again the next time the
    /// rat touches "up".
    /// </summary>
    public bool doReborn;

    private int positionLastTime = -1;
    int clickedTime;

    /// <summary>
    /// Gates movement in Update. killed clears it, and init, reverseRat and the reborn paths set it
    /// again.
    /// </summary>
    public bool canMove;

    //Boom
    public bool canBoom;
    /// <summary>
    /// Copied from GameModel when CountDown starts. It is the number of seconds between turning at
    /// the top and exploding.
    /// </summary>
    public float ratBoomRemainingTime;

    /// <summary>
    /// Kept per instance, so the reroll in init only stops this pooled object from repeating its
    /// own previous number. Two different rats can still show the same number.
    /// </summary>
    int numberLastTime;

    public override string Name
    {
        get
        {
            return "Rats";
        }
    }

    bool isUnspawning;

    private void OnTriggerEnter(Collider other)
    {
        
        // Touching "up" turns the rat downward, lifts the reborn protection and starts the blast
        // timer. CountDown is started only here, so no blast comes before the turn.
        if (other.name == "up")
        {
            doReborn = false;
            canBoom = true;
            speed = RatActualDownSpeed;
            StartCoroutine(CountDown());

            redirect("down");
        }
        if (other.name == "down" && !doReborn)
        {
            gameModel.life -= 1;
            // gameOver acts only once life reaches zero, so earlier escapes just lower life.
            gameOver();
        }
        // Any collider tagged boom kills this rat and spawns a replacement at once. That includes
        // the blast this rat placed at its own position. The new rat appears before the 0.4 s
        // delay in killed ends.
        if (other.tag == "boom")
        {
            Debug.Log("boom");
            StartCoroutine(killed());
            spawnAnswer();
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // Forces the downward leg on every step while overlapping "up". An upward speed set by
        // stunRat or reverseRat inside that zone is overridden.
        if (other.name == "up")
        {
            speed = RatActualDownSpeed;
            redirect("down");
        }
    }
    void Awake()
    {
        gameModel = GetModel<GameModel>();
        // A tap runs click, which judges the number on the label.
        this.gameObject.GetComponent<Button>().onClick.AddListener(() => {   click(); });
        animator = this.gameObject.GetComponent<Animator>();
    }
    void Update()
    {
        if (canMove)
        {
            // Moves in local space under answerS. At 60 fps the factors cancel, giving 0.5 × speed
            // units per frame.
            this.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 0.5f * speed * Time.deltaTime * 60, gameObject.transform.localPosition.z);
        }


        
    }

    public override void RegisterAttentionEvent()
    {
        AttentionEventList.Add("EnterScene");
        AttentionEventList.Add("Reborn");
    }
    public override void HandleEvent(string eventName, object data)
    {
        Debug.Log("进入Answer处理时间");
        switch (eventName)
        {
            case "EnterScene":

                if ((data as SceneArgs).sceneIndex == 3)
                {
                    Debug.Log("gameObject进入场景");
                }
                break;

            case "Reborn":
                // Revives this rat the same way Reborn does for every active rat: no life loss on
                // its next "down", and an upward restart.
                if ((data as string).Equals("success"))
                {

                    doReborn = true;
                    canMove = true;

                    if (speed == 0)
                    {
                        Debug.Log("speed=0");
                    }
                    StartCoroutine(reverseRat());

                }
                break;
        }
    }

    /// <summary>
    /// Resets a pooled rat for reuse: fresh base speeds, cleared state, a new number and a free
    /// lane. spawnAnswer calls it right after Spawn.
    /// </summary>
    public void init()
    {
        StopCoroutine("speedUp");
        StopCoroutine("reverseRat");
        StopCoroutine("stunRat");
        StopCoroutine("CountDown");
        gameModel = GetModel<GameModel>();
        setAnimator(true, false);
        // Random.Range with float arguments includes both ends, so a speed can land on either
        // bound.
        RatActualUpSpeed = UnityEngine.Random.Range(gameModel.ratUpSpeedRange.Item1, gameModel.ratUpSpeedRange.Item2);
        RatActualDownSpeed = UnityEngine.Random.Range(gameModel.ratDownSpeedRange.Item1, gameModel.ratDownSpeedRange.Item2);
        speed = RatActualUpSpeed;
        canBoom = false;
        clickedTime = 0;
        canMove = true;
        gameObject.GetComponent<Button>().enabled = true;
        // Random.Range with int arguments excludes Item2, so answers run from Item1 to Item2 − 1.
        number = UnityEngine.Random.Range(gameModel.answerRange.Item1, gameModel.answerRange.Item2);
        // When answerList is empty no reroll happens. Otherwise the number is redrawn until it
        // differs from this instance's previous one.
        if (gameModel.answerList.Count != 0)
        {
            while (number == numberLastTime)
            {
                number = UnityEngine.Random.Range(gameModel.answerRange.Item1, gameModel.answerRange.Item2);

            }
        }
        gameObject.GetComponentInChildren<Text>().text = number.ToString();
        // Adding the number to answerList lets changeQuestion pick it and lets spawnAnswer count
        // it.
        gameModel.answerList.Add(number);
        numberLastTime = number;
        gameObject.GetComponent<Button>().interactable = true;
        // The blast uses the same parent, so Boom can copy localPosition directly.
        transform.parent = GameObject.Find("answerS").transform;
        // Lanes are drawn without replacement and refilled with all twelve once the map empties,
        // so a lane is not reused until the map is refilled.
        int x = UnityEngine.Random.Range(0, gameModel.postionMap.Count);
        int position = gameModel.postionMap[x];
        if (gameModel.postionMap.Contains(position))
        {
            gameModel.postionMap.Remove(position);
        }
        if (gameModel.postionMap.Count == 0)
        {
            gameModel.postionMap = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        }
        // Lane 0 sits at x = −330 and lane 11 at x = 330, 60 units apart. For example, lane 6
        // gives 660·6/11 − 330 = 30. Every rat starts at y = −360.
        transform.localPosition = new Vector3(660 * position / 11 - 330, -360, 0);
        positionLastTime = position;
        transform.localScale = new Vector3(1, 1, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // The first rat registered also picks the first question.
        if (gameModel.answerList.Count == 1)
        {
            changeQuestion();
        }


    }

    /// <summary>
    /// Chooses the animation from the sign of speed. A speed of zero leaves the animator unchanged.
    /// </summary>
    private void turnBack()
    {
        if (speed < 0)
        {
            setAnimator(false, true);
            Debug.Log("向下");
        }
        if (speed > 0)
        {
            setAnimator(true, false);
            Debug.Log("向上");
        }
    }
    private void redirect(string s)
    {
        // Only "up" and "down" change the animator. Any other string does nothing.
        switch (s)
        {
            case "up":
                setAnimator(true, false);
                break;
            case "down":
                setAnimator(false, true);
                break;
        }
    }


    /// <summary>
    /// Runs after a correct tap. It cuts the current leg's speed by ratSpeedDown for ratSpeedUpTime
    /// seconds, and a result past zero is clamped to ±0.3. For example, an up speed of 2 with
    /// ratSpeedDown 3 gives −1, which is clamped to 0.3.
    /// </summary>
    public IEnumerator slowRat()
    {
        if (speed >= 0)
        {
            speed = RatActualUpSpeed - gameModel.ratSpeedDown;
            if (speed < 0)
            {
                speed = 0.3f;
            }

        }
        else if (speed < 0)
        {
            speed = RatActualDownSpeed + gameModel.ratSpeedDown;
            if (speed > 0)
            {
                speed = -0.3f;
            }

        }
        // This wait uses scaled time, so a game-over pause stretches it. The restore then follows
        // whichever leg the rat is on by that point.
        yield return new WaitForSeconds(gameModel.ratSpeedUpTime);
        if (speed >= 0)
        {
            speed = RatActualUpSpeed;
        }
        else if (speed < 0)
        {
            speed = RatActualDownSpeed;
        }

        yield return null;
    }
    /// <summary>
    /// Runs after a wrong tap. It disables the button and pushes the current leg ratSpeedUp faster
    /// in its own direction for ratSpeedUpTime seconds, then restores the base speed and the
    /// button.
    /// </summary>
    IEnumerator speedUp()
    {
        StopCoroutine("slowRat");
        Debug.Log("加速");
        this.gameObject.GetComponent<Button>().enabled = false;
        if (speed >= 0)
        {
            speed = RatActualUpSpeed + gameModel.ratSpeedUp;

        }
        else if (speed < 0)
        {
            speed = RatActualDownSpeed - gameModel.ratSpeedUp;

        }
        yield return new WaitForSeconds(gameModel.ratSpeedUpTime);
        this.gameObject.GetComponent<Button>().enabled = true;
        if (speed >= 0)
        {
            speed = RatActualUpSpeed;
        }
        else if (speed < 0)
        {
            speed = RatActualDownSpeed;
        }

        yield return null;
    }


    /// <summary>
    /// Sends the rat back upward at its base climbing speed.
    /// </summary>
    public IEnumerator stunRat()
    {
        this.gameObject.GetComponent<Button>().enabled = false;
        speed = RatActualUpSpeed;
        redirect("up");
        this.gameObject.GetComponent<Button>().enabled = true;

        yield return null;

    }
    /// <summary>
    /// Restarts the rat upward after a reborn. The callers set doReborn, which guards the rat's
    /// next "down" touch.
    /// </summary>
    public IEnumerator reverseRat()
    {
        Debug.Log("反转");

        this.gameObject.GetComponent<Button>().interactable = false;
        this.gameObject.GetComponent<Button>().interactable = false;
        speed = RatActualUpSpeed;
        redirect("up");
        canMove = true;
        this.gameObject.GetComponent<Button>().interactable = true;
        yield return null;

    }



    // Spawn Functions Start

    private void spawnAnswer()
    {
        // A stage ends when the live count reaches RatMaxCount and UnspawnAll returns true. If it
        // returns false, the spawn below still goes ahead.
        if (gameModel.answerList.Count >= gameModel.RatMaxCount)
        {
            if (Singleton<Game>.Instance.a_ObjectPool.UnspawnAll())
            {
                // Stage bonus: one point for each critter cleared.
                gameModel.score += gameModel.answerList.Count;
                gameModel.answerList.Clear();
                Debug.Log("进入下一关");


                gameModel.stage++;

                Singleton<Game>.Instance.a_Sound.PlayEffectMusic("changeStage");
                GameObject.Find("stage").GetComponent<Text>().text = "关卡 " + gameModel.stage;
                // Each stage allows RatIncrCount more rats; for example, a maximum of 10 with an
                // increment of 5 becomes 15.
                gameModel.RatMaxCount += gameModel.RatIncrCount;
                Singleton<PlayerManager>.Instance.RatNum.GetComponent<Text>().text = "(" + gameModel.answerList.Count + "/" + gameModel.RatMaxCount + ")";
                // All lanes are freed because every rat was just unspawned.
                gameModel.postionMap = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };

            }
        }
        Singleton<ObjectPool>.Instance.ResourcesDir = "Prefabs";
        // The new rat's init registers its number, so the counter below already includes it.
        Singleton<Game>.Instance.a_ObjectPool.Spawn("answer").GetComponent<Answer>().init();

        Singleton<PlayerManager>.Instance.RatNum.GetComponent<Text>().text = "(" + gameModel.answerList.Count + "/" + gameModel.RatMaxCount + ")";
    }

    // Spawn Function End

    void Boom()
    {
        // The blast is placed at this rat's own local position under answerS, so its trigger hits
        // this rat and any rat overlapping it.
        GameObject boomer = Singleton<Game>.Instance.a_ObjectPool.Spawn("boom");
        boomer.GetComponent<boom>().init();
        boomer.transform.localPosition = this.transform.localPosition;
        // The blast's removal coroutine runs on this rat's component, not on the blast.
        StartCoroutine(boomer.GetComponent<boom>().boomer());
    }

    /// <summary>
    /// Freezes the rat, plays its death animation and drops its number from answerList. List.Remove
    /// drops only the first match. The object goes back to the pool 0.4 s later.
    /// </summary>
    public IEnumerator killed()
    {
        speed = 0;
        this.transform.GetComponent<Button>().interactable = false;
        animator.Play("die");
        Singleton<Game>.Instance.a_Sound.PlayEffectMusic("RatBoom");
        // The number is read from the label, which changeAnswer may have changed since init.
        int num = int.Parse(this.gameObject.transform.GetComponentInChildren<Text>().text);
        gameModel.answerList.Remove(num);
        canMove = false;
        // If the current answer is gone, a new question is picked. The catch swallows any
        // exception from changeQuestion, such as indexing an empty answerList, so the rat is still
        // unspawned.
        try
        {
            if (!gameModel.answerList.Contains(Singleton<PlayerManager>.Instance.trueAnswer))
            {
                changeQuestion();
            }
        }
        catch (System.Exception )
        {
        }


        yield return new WaitForSeconds(0.4f);
        Singleton<Game>.Instance.a_ObjectPool.Unspawn(this.gameObject);
        Debug.Log("回收");
    }

    // Judge Begin
    public void AnswerJudge(int target)
    {
        // A correct tap scores, renumbers this rat and sends it up slowed. A wrong tap speeds the
        // rat up. In both cases changeQuestion runs last.
        if (Singleton<PlayerManager>.Instance.trueAnswer == target)
        {
            Debug.Log("正确\n答案为" + Singleton<PlayerManager>.Instance.trueAnswer + "选择为" + target);
            Singleton<Game>.Instance.a_Sound.PlayEffectMusic("ClickCorrectRat");
            // stunRat runs synchronously up to its yield and sets the upward base speed. slowRat
            // then sees a positive speed and slows the climb.
            StartCoroutine(stunRat());
            // Started by name, so a wrong tap's speedUp can stop it.
            StartCoroutine("slowRat");
            // A hit is worth more with more rats alive and at later stages; for example, 4 live
            // numbers at stage 3 add 12.
            gameModel.score += gameModel.answerList.Count * gameModel.stage;
            Singleton<PlayerManager>.Instance.Score.text = "" + gameModel.score;

            // The old number leaves answerList and changeAnswer adds the new one, so the count
            // stays the same.
            gameModel.answerList.Remove(target);
            changeAnswer();
            gameModel.CorrectNumberOfTimes++;
            // Every second correct answer adds one rat, which can end the stage.
            if (gameModel.CorrectNumberOfTimes % 2 == 0)
            {
                spawnAnswer();
            }
          
        }
        else
        {
            Debug.Log("错误\n答案为" + Singleton<PlayerManager>.Instance.trueAnswer + "选择为" + target);
            Singleton<Game>.Instance.a_Sound.PlayEffectMusic("ClickWrongRat");
            StartCoroutine(speedUp());
        }

        // Runs after both a hit and a miss, so the question changes even after a wrong tap.
        changeQuestion();
    }
    /// <summary>
    /// Gives this rat a new number without the repeat check that init uses, so the new number can
    /// equal the old one.
    /// </summary>
    void changeAnswer()
    {
        
        number = UnityEngine.Random.Range(gameModel.answerRange.Item1, gameModel.answerRange.Item2);
        gameModel.answerList.Add(number);
        gameObject.GetComponentInChildren<Text>().text = number.ToString();
    }

    /// <summary>
    /// Picks a random live number as the next answer and passes it to Tools.RandomForAlgorithm with
    /// 0 and 4. With one number, index 0 is used. With an empty answerList, the indexer throws.
    /// </summary>
    void changeQuestion()
    {
        int index = 0;
        if (gameModel.answerList.Count>1)
        {
             // Random.Range(int,int) excludes its top, so every entry of answerList can be chosen.
             index = Random.Range(0, gameModel.answerList.Count);
        }
        if (gameModel.answerList.Count<=1)
        {
            try
            {
                index = 0;
            }
            catch (System.Exception)
            {
            }

        }
        
        int num = gameModel.answerList[index];
        Debug.Log("num:"+ num);
        Tools.RandomForAlgorithm(0, 4, num);
    }

    public void click()
    {
        // Judges the number on the label, then counts the tap.
        AnswerJudge(int.Parse(gameObject.GetComponentInChildren<Text>().text));
        gameObject.GetComponent<Button>().interactable = false;
        clickedTime++;
        gameObject.GetComponent<Button>().interactable = true;

    }
    /// <summary>
    /// Acts only at zero life. It ends the game, offers a reborn for 2^rebornTime coins (1, 2, 4,
    /// …) and sets timeScale to 0, which halts Update movement, CountDown and WaitForSeconds
    /// timers.
    /// </summary>
    void gameOver()
    {
        if (gameModel.life <= 0)
        {
            Singleton<Game>.Instance.Die();
            int rebornGold = (int)System.Math.Pow(2f, gameModel.rebornTime);
            Singleton<PlayerManager>.Instance.gameover.gameObject.SetActive(true);
            GameObject.Find("gameover").transform.Find("Gameover").transform.Find("Text").GetComponent<Text>().text = "是否复活（需要" + rebornGold + "个猫币)";
            Time.timeScale = 0;
            Debug.Log("游戏结束");

        }

    }
    /// <summary>
    /// Clears the run's numbers, shows the final score, submits it to the rank list and then zeroes
    /// the score.
    /// </summary>
    public void settle()
    {
        gameModel.answerList.Clear();
        Singleton<PlayerManager>.Instance.settlement.gameObject.SetActive(true);
        Singleton<PlayerManager>.Instance.settlement.transform.Find("score").GetComponentInChildren<Text>().text = gameModel.score.ToString();
        QuataBex.NetWork.RequestManager.Instance.UpdateRankList(gameModel.score.ToString());
        QuataBex.NetWork.RequestManager.Instance.UpdateRankList(gameModel.score.ToString());
        gameModel.score = 0;
        
    }
    private void ReturnToTitle()
    {
        Debug.Log("返回开始界面");
        // Both pools are removed before build index 2 is loaded.
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("answer");
        Singleton<Game>.Instance.a_ObjectPool.RemovePool("boom");
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }

    /// <summary>
    /// The same reborn flow as AnswerManager.Reborn, but without the not-enough-coins message.
    /// </summary>
    public void Reborn()
    {
        Debug.Log("尝试复活");
        int rebornGold = (int)System.Math.Pow(2f, gameModel.rebornTime);
        Debug.Log(gameModel.rebornTime);
        Debug.Log(rebornGold);

        if (QuataBex.NetWork.RequestManager.Instance.GetGoldNumber() >= rebornGold)
        {
            QuataBex.NetWork.RequestManager.Instance.UpdateGoldNumber(-rebornGold);
            gameModel.rebornTime++;
            // Only active rats are revived. Inactive pooled ones are reset by init when they are
            // next spawned.
            foreach (GameObject rat in Singleton<Game>.Instance.a_ObjectPool.ChoosePool("answer").ChooseGameObjects())
            {
                if (rat.activeSelf)
                {
                    rat.GetComponent<Answer>().doReborn = true;
                    rat.GetComponent<Answer>().canMove = true;
                    StartCoroutine(rat.GetComponent<Answer>().reverseRat());

                }
            }

            Singleton<PlayerManager>.Instance.gameover.gameObject.SetActive(false);
            // Restores normal time, undoing the pause set in gameOver.
            Time.timeScale = 1;

        }
    }

    private void setAnimator(bool isUp, bool isDown)
    {
        animator.SetBool("isUp", isUp);
        animator.SetBool("isDown", isDown);
    }

    /// <summary>
    /// Adds up scaled deltaTime frame by frame, so the blast waits ratBoomRemainingTime seconds of
    /// play and pauses during game over.
    /// </summary>
    public IEnumerator CountDown()
    {
        ratBoomRemainingTime = gameModel.ratBoomRemainingTime;
        for (float i = 0; i < ratBoomRemainingTime; i += Time.deltaTime)
        {
            yield return 0;
        }

        Boom();
    }

}
