/*
 * Scrolls a full-screen quad's sky texture and chooses which sky material it shows. Awake and
 * Start both read owned shop skies from PlayerPrefs and append them after the built-in skies in
 * newSkyMaterials and newSkyOneSprites. The static numberOfBackgrounds mirrors that array's
 * length, and UIManager reads it to limit its arrows. Start sizes the quad to the camera view and
 * starts ChangeBackground with firstTime set, so the first sky is applied without a fade.
 * ChangeBackground then uses a random index or UIManager.selectedBackground, and LateUpdate moves
 * the texture offset every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SkyScript : MonoBehaviour
{
    public float speed, scrollSpeed;
    public Camera mainCamera;
    public GameObject skyOne;
    public Material[] skyMaterials, newSkyMaterials;
    public Sprite[] skyOneSprites, newSkyOneSprites;
    public Color[] backgroundColor;
    public GameObject GUIgameobject;
    public static int numberOfBackgrounds;
    public bool[] randomList;
    public int skyNumber, lastSkyNumber, newRandom;
    public bool changingBackground;
    public Vector2 startPosition;
    public Image fadePanel, previsualizerBackground;
    public Animator fadeAnimator;
    public bool firstTime = true;
    public int i;
    public Vector2 savedOffset;
    public float start;
    public Vector2 offset = new Vector2(0, 0);
    public ShopArrays shopArray;
    public int newBackgrounds;

    public AudioClip[] audioClips;


    // Use this for initialization
    public virtual void Start()
    {
        // Runs the detection a second time after Awake, so the arrays are rebuilt from the
        // PlayerPrefs values present when Start runs.
        DetectNewBackgrounds();
        // Only the next DetectNewBackgrounds call reads this count, and that method clears it
        // again, so the arrays already built stay intact.
        newBackgrounds = 0;
        mainCamera = Camera.main;
        
         // The count includes every built-in sky plus every owned shop sky.
         numberOfBackgrounds = newSkyMaterials.Length;
        Debug.Log("Number of backgrounds: " + numberOfBackgrounds);

        fadePanel.enabled = false;
        fadeAnimator = fadePanel.gameObject.GetComponent<Animator>();
        fadeAnimator.enabled = false;
        firstTime = true;

        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");

        // With orthographicSize 5 on a 1920x1080 screen, the view is 10 units high and 10 × 1920 /
        // 1080 ≈ 17.78 units wide.
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Screen.width / Screen.height;

        transform.localScale = new Vector3(cameraWidth, cameraHeight, 0.1f);
        start = GetComponent<Renderer>().material.mainTextureOffset.y;

        StartCoroutine(ChangeBackground());
        
    }

    public virtual void Awake()
    {
        DetectNewBackgrounds();
    }

    public virtual void LateUpdate()
    {
        // The offset advances 0.05 per second of smoothed frame time, so one full loop of the
        // texture takes about 20 seconds.
        offset.y = offset.y + (Time.smoothDeltaTime * 0.05f);
        // Wrapping keeps the offset in [0, 1) so the float never grows without bound.
        offset.y = offset.y % 1;
         GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
    }

    public virtual void DetectNewBackgrounds()
    {
        newBackgrounds = 0;
        Debug.Log(shopArray.backgroundsName.Length +"new backgrounds ");
        for (var x = 0; x < shopArray.backgroundsName.Length; x++)
        {
            // A missing key reads as 0, so only skies explicitly stored as 1 count as owned; this
            // loop never sets an entry back to false.
            if (PlayerPrefs.GetInt("Background" + shopArray.backgroundsName[x]) == 1)
            {
                shopArray.backgroundsOwned[x] = true;
                newBackgrounds++;
                Debug.Log("New Background Detected");
                Debug.Log(shopArray.backgroundsName[x] + " Owned");
            }
        }

        SetNewBackgroundsArray();
    }

    public virtual void SetNewBackgroundsArray()
    {
        // Size is the built-in count plus owned shop skies; owned skies follow the built-ins.
        newSkyMaterials = new Material[skyMaterials.Length + newBackgrounds];
        newSkyOneSprites = new Sprite[skyMaterials.Length + newBackgrounds];
        Debug.Log("New Sky Materials Length: " + newSkyMaterials.Length);
        // Indices 0 to 2 are copied directly, so skyMaterials and skyOneSprites need at least
        // three entries or this throws.
        newSkyMaterials[0] = skyMaterials[0];
        newSkyMaterials[1] = skyMaterials[1];
        newSkyMaterials[2] = skyMaterials[2];
        newSkyOneSprites[0] = skyOneSprites[0];
        newSkyOneSprites[1] = skyOneSprites[1];
        newSkyOneSprites[2] = skyOneSprites[2];
        for (var b = 3; b < skyMaterials.Length; b++)
        {
            newSkyMaterials[b] = skyMaterials[b];
            newSkyOneSprites[b] = skyOneSprites[b];
        }

        // Owned skies fill the slots after the built-ins in shop order. For example, with 4
        // built-ins and shop entries 1 and 3 owned, they land at 4 and 5. The number of true
        // entries in backgroundsOwned must equal newBackgrounds for the array to fill exactly.
        var index = skyMaterials.Length;
        for (var x = 0; x < shopArray.backgroundsName.Length; x++)
        {
            if (shopArray.backgroundsOwned[x])
            {
                newSkyMaterials[index] = shopArray.backgroundsTexture[x];
                newSkyOneSprites[index] = shopArray.backgroundsSprite[x];
                index++;
            }
        }


        numberOfBackgrounds = newSkyMaterials.Length;
    }

    public virtual IEnumerator ChangeBackground()
    {
        // The fade timing is 0.3 s before Fading turns on and 0.9 s more before the swap. After
        // the swap come 0.8 s, Fading off, then 0.2 s before the panel hides, about 2.2 s in
        // total.
        if (!firstTime)
        {
            fadeAnimator = fadePanel.gameObject.GetComponent<Animator>();
            fadePanel.enabled = true;
            fadeAnimator.enabled = true;
            yield return new WaitForSeconds(0.3f);
            fadeAnimator.SetBool("Fading", true);
            yield return new WaitForSeconds(0.9f);
        }

        if (UIManager.automaticBackground)
        {
            // The index can land on the sky already showing.
            SetRandomValue();
            GetComponent<Renderer>().sharedMaterial = newSkyMaterials[skyNumber];
        }
        else
        {
            // Unlike the random path, this also updates the preview sprite.
            SetBackground();
        }

        if (!firstTime)
        {
            AudioClip newClip =
                audioClips[Random.Range(0, audioClips.Length)];

            // Only a different clip restarts playback, so a repeated pick lets the current track
            // keep playing.
            if (newClip != mainCamera.GetComponent<AudioSource>().clip)
            {
                mainCamera.GetComponent<AudioSource>().clip = newClip;
                mainCamera.GetComponent<AudioSource>().Play();
            }

            yield return new WaitForSeconds(0.8f);
            fadeAnimator.SetBool("Fading", false);
            yield return new WaitForSeconds(0.2f);
            fadePanel.enabled = false;
        }

        firstTime = false;
    }

    public virtual int SetRandomValue()
    {
        skyNumber = Random.Range(0, newSkyMaterials.Length);
        return skyNumber;
    }


    public virtual void RestartArray()
    {
        for (var x = 0; x < randomList.Length; x++)
        {
            randomList[x] = false;
        }

        newRandom = 0;
    }

    public virtual void CheckDecoration()
    {
    }

    public virtual void SetDecoration()
    {
    }

    public virtual void DeleteDecoration()
    {
    }


    /// <summary>
    /// UIManager.selectedBackground must be below newSkyMaterials.Length or the indexing throws;
    /// the arrow logic in UIManager keeps it within that range.
    /// </summary>
    public virtual void SetBackground()
    {
        var actualSky = UIManager.selectedBackground;
        Debug.Log("Actual Sky: " + actualSky);
        GetComponent<Renderer>().sharedMaterial = newSkyMaterials[actualSky];
        previsualizerBackground.sprite = newSkyOneSprites[actualSky];
    }
}
