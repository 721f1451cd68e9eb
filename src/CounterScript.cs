/*
 * Keeps the run's score and handles pause and resume. Each trigger entry while the player is alive
 * adds PlayerScript.scoreMultiplier to a static counter and shows it. PauseGame toggles between
 * two states. The first call nearly freezes time and fades in the pause text. The second starts
 * ResumeGame, which hides the pause button and runs the four-sprite ResumeText countdown. It then
 * restores normal time, unpauses the player and sends HideBanner to the player object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable] public class CounterScript : MonoBehaviour
{
	public Text score;
	public Text highScore;
	public Image resumeText;
	public Sprite[] resumeTextNumbers;
	public Button pauseButton;
	public Image pauseText;
	public Animator pauseTextAnimator;

	public GameObject player;
	
	[System.NonSerialized]
	static public int counter;

	public bool alive;

	public virtual void Start()
	{
		player = GameObject.Find("RandomFlyingGuy");
		pauseTextAnimator = pauseText.gameObject.GetComponent<Animator>();
		counter = 0;
		pauseText.enabled = false;
		
		if (PlayerPrefs.HasKey("HighScore"))
			highScore.text = string.Empty + PlayerPrefs.GetInt("HighScore");
		else
			highScore.enabled = false;
	}

	public virtual void Update()
	{
		// Mirrors the player's alive flag each frame so trigger scoring stops after death.
		alive = PlayerScript.alive;
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (alive)
		{
			counter += PlayerScript.scoreMultiplier;
			score.text = string.Empty + counter; 
		}
	}

	public virtual void PauseGame()
	{
		if (Time.timeScale > 0.1f)
		{
			Time.timeScale = 0.0001f;
			PlayerScript.pause = true;
			pauseText.enabled = true;
			pauseTextAnimator.enabled = true;
			pauseTextAnimator.SetBool("FadingIn", true);
		}
		else
		{
			StartCoroutine(ResumeGame());
		}
	}

	public virtual IEnumerator ResumeGame()
	{
		pauseButton.gameObject.SetActive(false);
		Time.timeScale = 0.0001f;
		Debug.Log("Resuming");
		StartCoroutine(ResumeText());
		// Scaling by the 0.0001 time scale makes this wait about 3.4 real seconds, which matches
		// ResumeText's 1+1+1+0.4 countdown.
		yield return new WaitForSeconds(3.4f * Time.timeScale);
		resumeText.enabled = false;
		pauseTextAnimator.enabled = false;
		pauseText.enabled = false;
		PlayerScript.pause = false;
		Time.timeScale = 1;
		player.SendMessage("HideBanner");
		pauseButton.gameObject.SetActive(true);
	}

	public virtual IEnumerator ResumeText()
	{
		resumeText.sprite = resumeTextNumbers[0];
		resumeText.enabled = true;
		yield return new WaitForSeconds(1 * Time.timeScale);
		resumeText.sprite = resumeTextNumbers[1];
		yield return new WaitForSeconds(1 * Time.timeScale);
		resumeText.sprite = resumeTextNumbers[2];
		pauseTextAnimator.SetBool("FadingIn", false);
		yield return new WaitForSeconds(1 * Time.timeScale);
		resumeText.sprite = resumeTextNumbers[3];
		yield return new WaitForSeconds(0.4f * Time.timeScale);
	}

	public virtual void OpenShop()
	{
		
		Application.LoadLevel(2);
	}

	public virtual void Main()
	{
	}
}
