/*
 * Runs a timed loading screen. EnablePlayButton shows a random text at two seconds, "LOADING
 * COMPLETE" at six and the loaded sprite at 6.5. At 8.5 seconds it removes the panel and loads
 * scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable] public class LoadingScript : MonoBehaviour
{
	public GameObject loadingPanel;
	public Image loadingTimer;
	public Text loadingText;
	public Sprite loadedSprite;
	public string[] loadingRandomText;

	public virtual void Start()
	{
		loadingPanel.SetActive(true);
		StartCoroutine(EnablePlayButton());
	}

	public virtual void Update()
	{
		// Time.time counts from game start, so 3 seconds gives 0.5 and the fill is full at six
		// seconds.
		loadingTimer.fillAmount = Time.time / 6;
	}

	public virtual IEnumerator EnablePlayButton()
	{
		loadingTimer.fillAmount = 0;
		yield return new WaitForSeconds(2);
		loadingText.text = loadingRandomText[Random.Range(0, loadingRandomText.Length)];
		yield return new WaitForSeconds(4);
		loadingText.text = "LOADING COMPLETE";
		yield return new WaitForSeconds(0.5F);
		loadingTimer.sprite = loadedSprite;
		yield return new WaitForSeconds(2);
		loadingTimer.enabled = false;
		loadingPanel.gameObject.SetActive(false);
		Destroy(loadingPanel.gameObject);
		Application.LoadLevel(1);
	}

	public virtual void Main()
	{
	}
}
