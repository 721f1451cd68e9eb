/*
 * Holds the game settings: automatic or manual background, the chosen background index, particles
 * and background music. It exposes them through statics that SkyScript and other scripts read.
 * Start fills in default PlayerPrefs keys, then loads them into the statics and toggles.
 * CloseSettings writes them back. The arrow handlers move selectedBackground within 0 to
 * SkyScript.numberOfBackgrounds - 1 and call skyScript.SetBackground so the change shows at once.
 * OpenShop loads scene 2 from the build.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// From this class we control all the real-time options for the game settings,
/// including the background audio, the particles, and the appearance of the
/// in-game background
public class UIManager : MonoBehaviour
{
    public GameObject player, settingsPanel;
    public Toggle automaticBackgroundToggle;
    public static bool automaticBackground = true, showParticles = true;
    public GameObject automaticBackgroundPanel;
    public Button leftArrow, rightArrow;
    public GameObject previsualizerBackground;
    public static int selectedBackground;
    public Toggle particlesToggle;
    public Camera mainCamera;
    public Toggle backgroundMusicToggle;
    public SkyScript skyScript;

    public PlayerScript playerScript;

    public virtual void Start() // We manage all the PlayerPrefs we need for the game settings
    {
        mainCamera = Camera.main;
        // Defaults must exist before LoadPrefs runs. They are music on, automatic background on,
        // background 0 and particles on.
        CreatePrefs();
        LoadPrefs();
    }

    public virtual void OpenSettings()
    {
        settingsPanel.gameObject.SetActive(true);
        playerScript.HidePlayer(); // Deactivate player's panels
    }

    public virtual void CloseSettings()
    {
        settingsPanel.gameObject.SetActive(false);
        SetPrefs();
        playerScript.ShowPlayer(); // Reactivate player's panels
        playerScript.HideDialogPanel();
    }

    public virtual void CreatePrefs()
    {
        // Here we create all the preferences for the game settings
        if (PlayerPrefs.HasKey("BackgroundMusic") == false)
        {
            PlayerPrefs.SetInt("BackgroundMusic", 1);
        }

        if (PlayerPrefs.HasKey("AutomaticBackground") == false)
        {
            PlayerPrefs.SetInt("AutomaticBackground", 1);
        }


        if (PlayerPrefs.HasKey("ActualBackground") == false)
        {
            PlayerPrefs.SetInt("ActualBackground", 0);
        }

        if (PlayerPrefs.HasKey("Particles") == false)
        {
            PlayerPrefs.SetInt("Particles", 1);
        }
    }

    public virtual void LoadPrefs()
    {
        if (PlayerPrefs.GetInt("AutomaticBackground") == 1) //If it's Automatic background
        {
            automaticBackground = true;
        }
        else
        {
            automaticBackground = false;
            selectedBackground = PlayerPrefs.GetInt("ActualBackground");
            automaticBackgroundToggle.isOn = false;
            previsualizerBackground.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Particles") == 0)
        {
            particlesToggle.isOn = false;
            // The toggle was just set off, so this leaves showParticles false.
            ManageParticles();
        }

        if (PlayerPrefs.GetInt("BackgroundMusic") == 0) // If there's no background Music
        {
            backgroundMusicToggle.isOn = false;
            ManageBackgroundMusic(); // We can't deactivate the main component
        }
        else
        {
            mainCamera.GetComponent<AudioSource>().enabled = true; // But yes its Music
        }

        // The saved index is loaded in both modes, so a manual choice survives switching back from
        // automatic.
        selectedBackground = PlayerPrefs.GetInt("ActualBackground");
    }

    public virtual void SetPrefs()
    {
        if (automaticBackground)
        {
            PlayerPrefs.SetInt("AutomaticBackground", 1);
        }
        else
        {
            PlayerPrefs.SetInt("AutomaticBackground", 0);
        }

        PlayerPrefs.SetInt("ActualBackground", selectedBackground);

        if (showParticles)
        {
            PlayerPrefs.SetInt("Particles", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Particles", 0);
        }

        // If theres background music, we save it
        if (mainCamera.GetComponent<AudioSource>().enabled)
        {
            PlayerPrefs.SetInt("BackgroundMusic", 1);
        }
        else
        {
            PlayerPrefs.SetInt("BackgroundMusic", 0);
        }
    }

    /// When the user unchecks the toggle, the options arrow panel shows up
    public virtual void ShowBackgroundSelector()
    {
        if (automaticBackgroundToggle.isOn)
        {
            automaticBackgroundPanel.SetActive(false);
            automaticBackground = true;
        }
        else
        {
            automaticBackgroundPanel.SetActive(true);
            automaticBackground = false;

            // An arrow is disabled when the index is at either end; only NextBackground and
            // PreviousBackground turn them back on.
            if (selectedBackground == 0)
            {
                leftArrow.interactable = false;
            }

            if (selectedBackground >= SkyScript.numberOfBackgrounds - 1)
            {
                rightArrow.interactable = false;
            }

            skyScript.SetBackground();
        }
    }


    // Here we controll the option to change the background manually
    public virtual void NextBackground()
    {
        Debug.Log("Matriz Fondo: " + SkyScript.numberOfBackgrounds);
        // With 5 backgrounds and index 3, 4 ≥ 4 holds, so the index becomes 4 and the right arrow
        // is disabled. At index 4 neither branch matches and the index stays put.
        if ((SkyScript.numberOfBackgrounds - 1) >= (selectedBackground + 1))
        {
            selectedBackground++;
            if (selectedBackground >= SkyScript.numberOfBackgrounds - 1)
            {
                rightArrow.interactable = false;
            }

            Debug.Log("Index Matrix: " + selectedBackground);
            leftArrow.interactable = true;
        }
        else if ((selectedBackground + 1) > SkyScript.numberOfBackgrounds)
        {
            rightArrow.interactable = false;
            leftArrow.interactable = true;
        }

        // Runs even when the index did not change, which reapplies the current sky.
        skyScript.SetBackground();
    }

    public virtual void PreviousBackground()
    {
        Debug.Log("Matriz Fondo: " + SkyScript.numberOfBackgrounds);
        // At index 0 this fails, and the else branch just keeps the left arrow disabled.
        if ((selectedBackground - 1) >= 0)
        {
            selectedBackground--;

            if (selectedBackground == 0)
            {
                leftArrow.interactable = false;
            }

            Debug.Log("Index Matrix: " + selectedBackground);
            rightArrow.interactable = true;
        }
        else if ((selectedBackground - 1) <= 0)
        {
            leftArrow.interactable = false;
            rightArrow.interactable = true;
        }


        skyScript.SetBackground();
    }

    public virtual void ManageParticles()
    {
        if (particlesToggle.isOn)
        {
            showParticles = true;
        }
        else
        {
            showParticles = false;
        }
    }

    public virtual void ManageBackgroundMusic()
    {
        if (backgroundMusicToggle.isOn)
        {
            mainCamera.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            mainCamera.GetComponent<AudioSource>().enabled = false;
        }
    }

    public virtual void OpenShop()
    {
        SceneManager.LoadScene(2);
    }
}
