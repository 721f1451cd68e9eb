/*
 * Drives the player character and the round built around it: Start resets state and loads saved
 * settings, Update moves the body each frame and counts down the score multiplier, and button
 * callbacks steer left or right. Trigger contacts either wrap the player to the other side,
 * collect a shield or multiplier, or end the round; a hazard hit while shielded only costs the
 * shield. A game over runs as chained coroutines, GraphicGameOver then GameOver, which save scores
 * to PlayerPrefs, send achievement and ad messages by name to this GameObject, and bring the menu
 * back. Static fields such as pause, alive, playerProtected and scoreMultiplier are shared with
 * other scripts, and pause blocks GoLeft and GoRight.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public partial class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Shared static reference, assigned this GameObject in Start and read by Update and SetHat.
    /// </summary>
    [NonSerialized]
    public static GameObject player;

    public GameObject camera;

    [NonSerialized]
    public static int gravity;

    /// <summary>
    /// Horizontal speed used while a direction is held; speed becomes its negative or positive
    /// value.
    /// </summary>
    public int maxSpeed;

    /// <summary>
    /// Current horizontal velocity handed to the Rigidbody2D in Update: -maxSpeed, 0 or maxSpeed.
    /// </summary>
    public int speed;

    /// <summary>
    /// 0 is easy and 1 is hard, matching the dialog text in ChangeDifficulty; saved under the
    /// Difficulty key, which defaults to 1.
    /// </summary>
    public int difficulty;

    public Image difficultyToggle;

    public Sprite easySprite;

    public Sprite difficultSprite;

    /// <summary>
    /// Set to 0.3 in easy mode and 0 in hard mode by both ChangeDifficulty and SetDifficultyIcon.
    /// </summary>
    [NonSerialized]
    public static float spawnerTimeOffset;

    public GameObject easyTransform;

    /// <summary>
    /// True while a shield is held; a hazard contact then costs the shield instead of the round.
    /// </summary>
    [NonSerialized]
    public static bool playerProtected;

    /// <summary>
    /// 1 normally; set to bougthMultiplier on a multiplier pickup and back to 1 when the countdown
    /// runs out or the round ends.
    /// </summary>
    [NonSerialized]
    public static int scoreMultiplier;

    /// <summary>
    /// Length of a multiplier in seconds: 5 from Start, plus 2 for each owned duration upgrade, so
    /// 9 with both.
    /// </summary>
    public int multiplierTime;

    /// <summary>
    /// Value given to scoreMultiplier on pickup: 2, or 3 once the X3 upgrade is owned.
    /// </summary>
    public int bougthMultiplier;

    public Sprite x3Sprite;

    public bool multiplying;

    /// <summary>
    /// Seconds elapsed in the current multiplier, compared with multiplierTime in Update.
    /// </summary>
    public float scoreTimer;

    public Image scoreCooldownSprite;

    public Image shieldSprite;

    public Sprite firstShieldSprite;

    public GameObject playerShield;

    public Animator shieldAnimator;

    public Button playButton;

    public Button shopButton;

    public Button exitButton;

    public Button gPlayButton;

    public Button gPlayButtonTwo;

    public Button leftButton;

    public Button rightButton;

    public Button pauseButton;

    public Button settingsButton;

    public GameObject[] extremes;

    /// <summary>
    /// False only between a fatal hit and GameOver; Update uses it to choose between hovering and
    /// falling.
    /// </summary>
    [NonSerialized]
    public static bool alive;

    public Text highScoreText;

    public Image bestScoreFrame;

    public Image bestScoreText;

    public Text score;

    public Image gameOverImage;

    [NonSerialized]
    public static Animator gameOverAnimator;

    /// <summary>
    /// Time since the last RestartPlayer, driving the hover wave in Update.
    /// </summary>
    public float localTime;

    /// <summary>
    /// Only its z component is set, in Update, to build the falling rotation.
    /// </summary>
    public Vector3 lookPos;

    public GameObject skyGameObject;

    public SkyScript skyScript;

    public int totalScore;

    public GameObject handleEvent;

    public bool loadingDisabled;

    public bool keyPressed;

    /// <summary>
    /// Set by GoLeft and cleared only by LeftRemoved; while set, GoRight and RightStop do nothing.
    /// </summary>
    public bool leftPressed;

    /// <summary>
    /// Set by GoRight and cleared only by RightRemoved; while set, GoLeft and LeftStop do nothing.
    /// </summary>
    public bool rightPressed;

    public bool visibleAd;

    /// <summary>
    /// Starts true and is false only between StartGame and a fatal hit.
    /// </summary>
    [NonSerialized]
    public static bool pause;

    /// <summary>
    /// Counts finished rounds; reset in Start and by ResetGamesPlayed.
    /// </summary>
    public int gamesPlayed;

    public GameObject arraysContainer;

    public float wingsOffset;

    public Vector2 batWingsOffset;

    public Vector2 insectoidWingsOffset;

    public Vector2 dragonWingsOffset;

    public GameObject dialogPanel;

    /// <summary>
    /// Index 0 plays on a multiplier pickup, index 1 on a shield pickup.
    /// </summary>
    public AudioClip[] fxSounds;

    public virtual void Start()
    {
        gameObject.SendMessage("RequestInterstitial");
        multiplierTime = 5;
        multiplying = false;
        gamesPlayed = 0;
        bougthMultiplier = 2;
        scoreCooldownSprite.enabled = false;
        keyPressed = false;
        leftPressed = false;
        rightPressed = false;
        shieldSprite.enabled = false;
        gameOverImage.enabled = false;
        playerShield.SetActive(false);
        skyScript = skyGameObject.GetComponent<SkyScript>();
        shieldAnimator = playerShield.GetComponent<Animator>();
        localTime = 0;
        scoreMultiplier = 1;
        playerProtected = false;
        player = gameObject;
        speed = 0;
        gravity = 30;
        alive = true;
        pause = true;
        leftButton.enabled = false;
        rightButton.enabled = false;
        pauseButton.gameObject.SetActive(false);
        gameOverAnimator = gameOverImage.gameObject.GetComponent<Animator>();
        // Upgrades read here add to the multiplierTime of 5 and replace the bougthMultiplier of 2
        // set above, so this call must come after those assignments.
        CheckPrefs();
        playButton.interactable = true;
    }

    public virtual void Awake()
    {
        // SetHat reads the static player that Start assigns, and only after a half-second wait;
        // CheckPrefs starts a second run of it.
        StartCoroutine(SetHat());
    }

    public virtual void Update()
    {
        localTime += Time.deltaTime;
        // While alive the body drifts at speed and bobs with a vertical velocity of sin(localTime
        // * 3) * 2, which swings between -2 and 2 and repeats about every 2.1 s.
        if (alive)
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, Mathf.Sin(localTime * 3) * 2);
        else
        {
            // After a fatal hit the body falls at 35 units per second and turns toward lookPos
            // rotated 180 degrees about z; passing deltaTime as the Slerp fraction makes the turn
            // gradual.
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, -35);
            lookPos.z = 30;
            Quaternion rotation = Quaternion.LookRotation(lookPos);
            rotation *= Quaternion.Euler(0, 0, 180);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime);
        }
        // Shows the remaining multiplier time as the fill of scoreCooldownSprite: with
        // multiplierTime 5 and scoreTimer 2 the fill is 1 - 2/5 = 0.6. Once scoreTimer reaches
        // multiplierTime, the multiplier and timer reset.
        if ((scoreMultiplier >= 1) && multiplying)
        {
            scoreTimer += Time.deltaTime;
            scoreCooldownSprite.fillAmount = 1 - (scoreTimer / multiplierTime);
            if (!(scoreTimer < multiplierTime))
            {
                scoreMultiplier = 1;
                scoreTimer = 0;
                multiplying = false;
                gameObject.SendMessage("HideBanner");
                scoreCooldownSprite.enabled = false;
            }
        }
        // In Unity the Android back button also reports as Escape; this path quits without writing
        // the FirstLoad key that ExitGame sets.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public virtual void HidePlayer()
    {
        // FindChild matches the child names exactly as they appear in the hierarchy; ShowPlayer
        // mirrors this for the same six children.
        gameObject.transform.FindChild("Shield").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.transform.FindChild("Hat").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.transform.FindChild("Body").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.transform.FindChild("Head").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.transform.FindChild("LeftWing").gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.transform.FindChild("RightWing").gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    public virtual void ShowPlayer()
    {
        gameObject.transform.FindChild("Shield").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.FindChild("Hat").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.FindChild("Body").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.FindChild("Head").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.FindChild("LeftWing").gameObject.GetComponent<SpriteRenderer>().enabled = true;
        gameObject.transform.FindChild("RightWing").gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

    public virtual void CheckPrefs()
    {
        // Writes a default for each missing key before reading it: total score 0, hat 0 and
        // difficulty 1, hard.
        if (!PlayerPrefs.HasKey("TotalScore"))
            PlayerPrefs.SetInt("TotalScore", 0);
        totalScore = PlayerPrefs.GetInt("TotalScore");
        if (!PlayerPrefs.HasKey("EquipedHat"))
            PlayerPrefs.SetInt("EquipedHat", 0);
        if (!PlayerPrefs.HasKey("Difficulty"))
            PlayerPrefs.SetInt("Difficulty", 1);
        difficulty = PlayerPrefs.GetInt("Difficulty");
        SetDifficultyIcon();
        StartCoroutine(SetHat());
        GetUpgrades();
        GetPlayerParts();
    }

    public virtual void GetUpgrades()
    {
        // Walks the shop's parallel arrays; an upgrade counts as owned when its Upgrade<name> key
        // is 1, and only entries of type 0 are applied here, by index.
        ShopArrays containerScripts = arraysContainer.GetComponent<ShopArrays>();
        for (int i = 0; i < containerScripts.upgradesName.Length; i++)
            if (PlayerPrefs.GetInt("Upgrade" + containerScripts.upgradesName[i]) == 1)
            {
                Debug.Log("Object " + containerScripts.upgradesName[i] + " owned");
                if (containerScripts.upgradesType[i] == 0)
                    SetUpgrades(i);
            }
    }

    public virtual void SetUpgrades(int index)
    {
        ShopArrays containerScripts = arraysContainer.GetComponent<ShopArrays>();
        // Upgrades are matched by their exact display name. Each duration name adds 2 seconds, so
        // owning both turns the 5-second base into 9.
        if (containerScripts.upgradesName[index] == "X3 MULTIPLIER")
        {
            bougthMultiplier = 3;
            scoreCooldownSprite.sprite = x3Sprite;
        }
        if (containerScripts.upgradesName[index] == "7 SECONDS MULTIPLIER")
            multiplierTime += 2;
        if (containerScripts.upgradesName[index] == "9 SECONDS MULTIPLIER")
            multiplierTime += 2;
    }

    public virtual void GoLeft()
    {
        // Ignored while paused or while right is still held, so the first direction held wins
        // until its button is released.
        if (!(pause || rightPressed))
        {
            speed = -maxSpeed;
            leftPressed = true;
        }
    }

    public virtual void GoRight()
    {
        if (!(pause || leftPressed))
        {
            speed = maxSpeed;
            rightPressed = true;
        }
    }

    public virtual void LeftStop()
    {
        // Only easy mode stops on release; in hard mode speed stays at plus or minus maxSpeed
        // until a new direction is pressed or RestartPlayer zeroes it.
        if ((difficulty == 0) && !rightPressed)
            speed = 0;
    }

    public virtual void RightStop()
    {
        if ((difficulty == 0) && !leftPressed)
            speed = 0;
    }

    public virtual void LeftRemoved()
    {
        leftPressed = false;
    }

    public virtual void RightRemoved()
    {
        rightPressed = false;
    }

    public virtual void FalseKeyPressed()
    {
        keyPressed = false;
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // A GameController contact moves the player to the opposite edge: left of zero goes to x =
        // 21, zero or right goes to x = -21, and y and z stay.
        if (other.tag == "GameController")
        {
            Vector3 position = transform.position;
            if (!(transform.position.x >= 0))
                position.x = 21;
            else
                position.x = -21;
            transform.position = position;
        }
        else if (other.tag == "Duck")
        {
            // With a shield the duck is destroyed and HideShield takes the shield away; without
            // one, GraphicGameOver ends the round.
            if (playerProtected)
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("DuckSmash");
                StartCoroutine(HideShield());
            }
            else
            {
                gameObject.SendMessage("DuckSmash");
                StartCoroutine(GraphicGameOver());
            }
        }
        else if (other.tag == "Meteor")
        {
            // Meteors, anvils and aliens follow the same shield-or-game-over pattern and are
            // destroyed in both branches.
            if (playerProtected)
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("MeteorSmash");
                StartCoroutine(HideShield());
            }
            else
            {
                gameObject.SendMessage("MeteorSmash");
                UnityEngine.Object.Destroy(other.gameObject);
                StartCoroutine(GraphicGameOver());
            }
        }
        else if (other.tag == "Anvil")
        {
            if (playerProtected)
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("AnvilSmash");
                StartCoroutine(HideShield());
            }
            else
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("AnvilSmash");
                StartCoroutine(GraphicGameOver());
            }
        }
        else if (other.tag == "Alien")
        {
            if (playerProtected)
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("AlienSmash");
                StartCoroutine(HideShield());
            }
            else
            {
                UnityEngine.Object.Destroy(other.gameObject);
                gameObject.SendMessage("AlienSmash");
                StartCoroutine(GraphicGameOver());
            }
        }
        else if (other.tag == "Shield")
        {
            playerProtected = true;
            // Clearing FadingOut lets a pickup during HideShield's fade keep the shield visible,
            // since HideShield checks playerProtected again after its wait.
            shieldAnimator.SetBool("FadingOut", false);
            gameObject.GetComponent<AudioSource>().clip = fxSounds[1];
            gameObject.GetComponent<AudioSource>().Play();
            shieldSprite.enabled = true;
            playerShield.SetActive(true);
            UnityEngine.Object.Destroy(other.gameObject);
        }
        else if (other.tag == "ScoreMultiplier")
        {
            // A second pickup sets the value again and restarts the countdown from zero;
            // multipliers never stack.
            scoreMultiplier = bougthMultiplier;
            scoreCooldownSprite.enabled = true;
            gameObject.GetComponent<AudioSource>().clip = fxSounds[0];
            gameObject.GetComponent<AudioSource>().Play();
            scoreTimer = 0;
            multiplying = true;
            UnityEngine.Object.Destroy(other.gameObject);
        }
    }

    public virtual void StartGame()
    {
        // Swaps the menu UI for the play UI and zeroes the shared counter; pause is cleared last,
        // and that is what lets GoLeft and GoRight move the player.
        playButton.gameObject.SetActive(false);
        highScoreText.enabled = false;
        bestScoreFrame.enabled = false;
        bestScoreText.enabled = false;
        shopButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(true);
        exitButton.gameObject.SetActive(false);
        gPlayButton.gameObject.SetActive(false);
        gPlayButtonTwo.gameObject.SetActive(false);
        settingsButton.gameObject.SetActive(false);
        score.text = "0";
        CounterScript.counter = 0;
        leftButton.enabled = true;
        rightButton.enabled = true;
        pause = false;
    }

    public virtual System.Collections.IEnumerator HideShield()
    {
        playerProtected = false;
        shieldAnimator.SetBool("FadingOut", true);
        // The shield fade animation is assumed to take about 0.76 s; the shield objects are hidden
        // only after that, and the sprite is reset to the first frame for the next pickup. A shield
        // picked up during the fade stays.
        yield return new WaitForSeconds(0.76f);
        if (playerProtected)
            yield break;
        shieldAnimator.SetBool("FadingOut", false);
        shieldSprite.enabled = false;
        playerShield.SetActive(false);
        playerShield.GetComponent<SpriteRenderer>().sprite = firstShieldSprite;
        gameObject.SendMessage("HideBanner");
    }

    public virtual System.Collections.IEnumerator GameOver()
    {
        // Runs after GraphicGameOver's delay: alive goes back to true so Update hovers again,
        // RestartPlayer recentres the body, and CheckScore saves scores before the menu returns.
        // For 0.75 s the play button is shown but not interactable, so a tap on it does nothing.
        StartCoroutine(RestartPlayer());
        RestartPowers();
        alive = true;
        CheckScore();
        highScoreText.enabled = true;
        bestScoreFrame.enabled = true;
        bestScoreText.enabled = true;
        exitButton.gameObject.SetActive(true);
        gPlayButton.gameObject.SetActive(true);
        gPlayButtonTwo.gameObject.SetActive(true);
        SpawnScript.firstTime = true;
        leftButton.enabled = false;
        rightButton.enabled = false;
        playButton.interactable = false;
        playButton.gameObject.SetActive(true);
        shopButton.gameObject.SetActive(true);
        settingsButton.gameObject.SetActive(true);
        playButton.interactable = false;
        yield return new WaitForSeconds(0.75f);
        playButton.interactable = true;
    }

    public virtual System.Collections.IEnumerator GraphicGameOver()
    {
        // pause is set first so steering stops at once, and alive = false switches Update to the
        // falling branch. SetNewScore runs now, and GameOver follows after 1.8 s, so CheckScore
        // sees the counter with any hard-mode bonus already applied.
        pause = true;
        StartCoroutine(IncreaseAudioPitch());
        StartCoroutine(SetNewScore());
        pauseButton.gameObject.SetActive(false);
        gameOverImage.enabled = true;
        alive = false;
        DestroyEverything();
        StartCoroutine(skyScript.ChangeBackground());
        gameOverAnimator.SetBool("GameOver", true);
        yield return new WaitForSeconds(1.8f);
        gameOverAnimator.SetBool("GameOver", false);
        gamesPlayed++;
        // The counter here already includes the hard-mode bonus: 80 becomes 120 and shows no ad by
        // score, while 81 becomes 122 and does. gamesPlayed keeps counting until ResetGamesPlayed,
        // so from 8 on every round end shows an ad.
        if ((gamesPlayed >= 8) || (CounterScript.counter > 120))
        {
            gameObject.SendMessage("ShowInterstitial");
            gameObject.SendMessage("RequestInterstitial");
        }
        StartCoroutine(GameOver());
        gameOverImage.enabled = false;
    }

    public virtual System.Collections.IEnumerator SetNewScore()
    {
        // In hard mode the score gains 50%, rounded to the nearest integer: a counter of 40 shows
        // "40 + 20" for one second, then "60", and the counter becomes 60 at once. Easy mode shows
        // the counter unchanged.
        if (difficulty == 1)
        {
            score.text = string.Empty + CounterScript.counter;
            int newScore = Mathf.RoundToInt(CounterScript.counter * 1.5f);
            score.text = (score.text + " + ") + (newScore - CounterScript.counter);
            CounterScript.counter = newScore;
            yield return new WaitForSeconds(1f);
            score.text = string.Empty + newScore;
        }
        else
            score.text = string.Empty + CounterScript.counter;
    }

    public virtual void ResetGamesPlayed()
    {
        gamesPlayed = 0;
    }

    public virtual void DestroyEverything()
    {
        // Removes every object tagged toDestroy; Unity carries out Destroy at the end of the
        // current frame.
        GameObject[] destroyObjects = GameObject.FindGameObjectsWithTag("toDestroy");
        for (int i = 0; i < destroyObjects.Length; i++)
            UnityEngine.Object.Destroy(destroyObjects[i]);
    }

    public virtual void RestartPowers()
    {
        playerProtected = false;
        scoreMultiplier = 1;
        scoreCooldownSprite.enabled = false;
        shieldSprite.enabled = false;
    }

    public virtual System.Collections.IEnumerator RestartPlayer()
    {
        // Rewinds the hover phase, stops movement and resets SpawnScript's shared timers at once;
        // the position moves to (0, -8) only after 0.15 s.
        localTime = 0;
        speed = 0;
        SpawnScript.time = 0;
        SpawnScript.timer = SpawnScript.globalCooldown;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        yield return new WaitForSeconds(0.15f);
        gameObject.transform.position = new Vector2(0, -8);
    }

    public virtual void CheckScore()
    {
        // GetInt yields 0 when HighScore is absent, so the first round that scores above 0 sets a
        // best. totalScore keeps growing across rounds and is saved each time, and Achievements
        // gets the best from before this round.
        int localScore = CounterScript.counter;
        int localHighScore = PlayerPrefs.GetInt("HighScore");
        if (localScore > localHighScore)
        {
            PlayerPrefs.SetInt("HighScore", localScore);
            // The new best score goes to the leaderboard at once.
            gameObject.SendMessage("PostScore", localScore);
        }
        highScoreText.text = string.Empty + PlayerPrefs.GetInt("HighScore");
        totalScore += localScore;
        PlayerPrefs.SetInt("TotalScore", totalScore);
        Achievements(localScore, localHighScore);
    }

    public virtual void Achievements(int localScore, int localHighScore)
    {
        // Achievements posts the previous best score on every game over, after CheckScore has
        // posted a new best itself.
        gameObject.SendMessage("PostScore", localHighScore);
        // Each threshold is checked on its own, so a 2500-point round sends the 100, 1000 and 2000
        // messages plus GreatBegining, and a score of exactly 777 also passes the 100 and 250
        // checks.
        gameObject.SendMessage("Beast");
        gameObject.SendMessage("ReachingGround");
        gameObject.SendMessage("Unlucky");
        if (localScore >= 100)
            gameObject.SendMessage("GetAHundredPoints");
        if (localScore >= 1000)
            gameObject.SendMessage("GetAThousandPoints");
        if (localScore >= 2000)
            gameObject.SendMessage("GetTwoThousandPoint");
        if (localScore >= 5000)
            gameObject.SendMessage("GetFiveThousandPoints");
        if (localScore > 250)
            gameObject.SendMessage("GreatBegining");
        if (localScore < 10)
            gameObject.SendMessage("DeadBeforeTenPoints");
        if (localScore == 777)
            gameObject.SendMessage("Jackpot");
    }

    public virtual System.Collections.IEnumerator SetHat()
    {
        // EquipedHat indexes the shop's objectsSprite array; index 0 hides the Hat child, and any
        // other value shows it with that sprite.
        yield return new WaitForSeconds(0.5f);
        player.transform.FindChild("Hat").GetComponent<SpriteRenderer>().sprite = handleEvent.GetComponent<ShopArrays>().objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
        if (PlayerPrefs.GetInt("EquipedHat") == 0)
            player.transform.FindChild("Hat").gameObject.SetActive(false);
        else
            player.transform.FindChild("Hat").gameObject.SetActive(true);
        Debug.Log("Equiped Hat: " + PlayerPrefs.GetInt("EquipedHat"));
    }

    public virtual void ChangeDifficulty()
    {
        // Toggles the mode, saves it and opens the dialog describing it. The icon,
        // spawnerTimeOffset and easyTransform values here must match SetDifficultyIcon, which
        // applies the same choice at load without the dialog.
        if (difficulty == 0)
        {
            difficulty = 1;
            difficultyToggle.sprite = difficultSprite;
            PlayerPrefs.SetInt("Difficulty", 1);
            spawnerTimeOffset = 0;
            dialogPanel.transform.FindChild("Title").gameObject.GetComponent<Text>().text = "HARD MODE";
            dialogPanel.transform.FindChild("Description").gameObject.GetComponent<Text>().text = "YOU HAVE SELECTED HARD MODE \n\n - SCORE X1.5 -";
            dialogPanel.gameObject.SetActive(true);
            easyTransform.SetActive(false);
        }
        else
        {
            difficulty = 0;
            difficultyToggle.sprite = easySprite;
            PlayerPrefs.SetInt("Difficulty", 0);
            spawnerTimeOffset = 0.3f;
            dialogPanel.transform.FindChild("Title").gameObject.GetComponent<Text>().text = "EASY MODE";
            dialogPanel.transform.FindChild("Description").gameObject.GetComponent<Text>().text = "YOU HAVE SELECTED EASY MODE \n\n - SCORE X1.0 -";
            dialogPanel.gameObject.SetActive(true);
            easyTransform.SetActive(true);
        }
    }

    public virtual void HideDialogPanel()
    {
        dialogPanel.gameObject.SetActive(false);
    }

    public virtual void SetDifficultyIcon()
    {
        if (difficulty == 1)
        {
            difficultyToggle.sprite = difficultSprite;
            spawnerTimeOffset = 0;
            easyTransform.SetActive(false);
        }
        else
        {
            difficultyToggle.sprite = easySprite;
            spawnerTimeOffset = 0.3f;
            easyTransform.SetActive(true);
        }
    }

    public virtual System.Collections.IEnumerator IncreaseAudioPitch()
    {
        // Lowers the camera's music pitch in 30 steps of 1/30, from 1 to about 0.03, waiting at
        // least 0.03 s per step, then raises it in 30 shorter steps from 0 to about 0.97, and ends
        // at exactly 1.
        float timer = 0;
        while (timer < 30f)
        {
            yield return new WaitForSeconds(0.03f);
            Camera.main.GetComponent<AudioSource>().pitch = 1f - (timer / 30f);
            timer += 1f;
        }
        float timerTwo = 0;
        while (timerTwo < 30f)
        {
            yield return new WaitForSeconds(0.01f);
            Camera.main.GetComponent<AudioSource>().pitch = 0 + (timerTwo / 30f);
            timerTwo += 1f;
        }
        Camera.main.GetComponent<AudioSource>().pitch = 1f;
    }

    public virtual void ExitGame()
    {
        // Sets FirstLoad to 1 before quitting; no code in this class reads that key.
        PlayerPrefs.SetInt("FirstLoad", 1);
        Application.Quit();
    }

    public virtual void Main()
    {
    }

}
