/*
 * Runs the options menu: Start restores the stored sound volumes, screen mode and edge-scrolling
 * flag from FBPP, falling back to defaults when keys are missing. It then fills every label
 * through TranslationManager. The language buttons step through ten language ids, write the chosen
 * key to FBPP and TranslationManager, and reload the labels, including PauseManager's when one is
 * linked. The options panel and the delete-save confirmation each open with a "show" trigger and
 * close with a "hide" trigger, followed by a one-second coroutine that deactivates them. Each
 * setting is written back to FBPP as soon as it changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MenuManager : MonoBehaviour
{   
    #region Variaveis
    [Header("Texts")]

    [SerializeField] private TextMeshProUGUI optionsText;
    [SerializeField] private TextMeshProUGUI edgeScrollingText;
    [SerializeField] private TextMeshProUGUI apagarSaveText;
    [SerializeField] private TextMeshProUGUI languageText;
    [SerializeField] private TextMeshProUGUI selectedLanguageText;
    [SerializeField] private TextMeshProUGUI confirmSaveTitleText;
    [SerializeField] private TextMeshProUGUI confirmSaveMainText;
    [SerializeField] private TextMeshProUGUI confirmSaveYesText;
    [SerializeField] private TextMeshProUGUI confirmSaveNoText;
    [SerializeField] private string[] languages;
    /// <summary>
    /// Indexed by the ids 0 to 9 from GetIdSelectedLanguage, so it needs at least ten keys, in the
    /// same order as that switch.
    /// </summary>
    [SerializeField] private string[] languagesKeys;
    
    [Header("Botões")]
    [SerializeField] private Button fullScreenButton;
    [SerializeField] private Button edgeScrollingButton;
    [SerializeField] private Button previousLanguageButton;
    /// <summary>
    /// These two sprites mark the on and off state of both the fullscreen button and the
    /// edge-scrolling button.
    /// </summary>
    [SerializeField] private Sprite fullScreenOn;
    [SerializeField] private Sprite fullScreenOff;
    
    [Header("Panels")]
    [SerializeField] private GameObject optionMenu;
    [SerializeField] private GameObject apagarSaveConfirm;
    
    [Header("Sliders")]
    [SerializeField] private Slider sliderFx;
    [SerializeField] private Slider sliderMusic;
    
    [Header("Animators")]
    [SerializeField] private Animator anim;
    [SerializeField] private Animator apagarSaveConfirmAnim;

    [Header("Links")]
    [SerializeField] private PauseManager pauseManager;
    
    /// <summary>
    /// Filled by a tag search when Start or SetVolumeFx runs, so this class does not reach SFX
    /// sources created after the last search.
    /// </summary>
    private GameObject[] sfxs;
    private GameObject[] musics;
    /// <summary>
    /// Read only in Start to pick the sprite; ToogleEdgeScrolling works from the FBPP value
    /// instead.
    /// </summary>
    private bool edgeScrolling;
    /// <summary>
    /// Recomputed from TranslationManager before each step, so it never drifts from the active
    /// language.
    /// </summary>
    private int idLanguage;
    
    #endregion

    public void Start()
    {
        // Both panels start inactive, which OpenOptions needs: it only shows the panel when
        // activeSelf is false.
        optionMenu.SetActive(false);
        apagarSaveConfirm.SetActive(false);
        
        // AUDIO
        float vol = 0;
        // A missing key means a first run, and the volume defaults to 0.5; music below follows the
        // same rule.
        if (FBPP.HasKey("VolumeFX"))
        {
            vol = FBPP.GetFloat("VolumeFX");
        }
        else vol = 0.5f;
        
        sliderFx.value = vol;

        // Every object tagged "SFX" needs an AudioSource; otherwise GetComponent returns null and
        // the volume assignment throws.
        sfxs = GameObject.FindGameObjectsWithTag("SFX");
        foreach(GameObject ad in sfxs)
        {
            ad.GetComponent<AudioSource>().volume = vol;
        }
        
        float vol2 = 0;
        if (FBPP.HasKey("VolumeMusic"))
        {
            vol2 = FBPP.GetFloat("VolumeMusic");
        }
        else vol2 = 0.5f;
        
        sliderMusic.value = vol2;
        // Music is not set per object here; AudioManager receives the volume and applies it.
        AudioManager.instance.SetMusicsVolumes(vol2);
        
        //FULLSCREEN
        if (FBPP.HasKey("fullscreen"))
        {
            // Only 0 means windowed, so any other stored value and the default of 1 both give
            // exclusive fullscreen.
            SetScreen(FBPP.GetInt("fullscreen"));
        }
        else
        {
            SetScreen(1);
        }

        //scrolling
        edgeScrolling = FBPP.GetBool("edgeScrolling");
        if (edgeScrolling)
        {
            edgeScrollingButton.image.sprite = fullScreenOn;
        }
        else
        {
            edgeScrollingButton.image.sprite = fullScreenOff;
        }
        
        //Idioma
        LoadMenuTranslations();
    }

    /// <summary>
    /// Refreshes each visible label by looking up its key in the current SelectedLanguage. It is
    /// called from Start, after each language change and when the delete confirmation opens.
    /// </summary>
    public void LoadMenuTranslations()
    {
        // Null in scenes without a pause screen; when set, the pause labels switch language
        // together with the menu.
        if (pauseManager != null) pauseManager.UpdateTexts();
        
        // The confirmation texts are refreshed only while that panel is active, which is why
        // OpenDeleteConfirm activates it before calling this method.
        if (apagarSaveConfirm.activeSelf)
        {
            confirmSaveTitleText.text = TranslationManager.instance.LoadTranslationData("ApagarSave", TranslationManager.instance.SelectedLanguage);
            confirmSaveMainText.text = TranslationManager.instance.LoadTranslationData("DeleteSaveMessage", TranslationManager.instance.SelectedLanguage);
            confirmSaveYesText.text = TranslationManager.instance.LoadTranslationData("Yes", TranslationManager.instance.SelectedLanguage);
            confirmSaveNoText.text = TranslationManager.instance.LoadTranslationData("No", TranslationManager.instance.SelectedLanguage);
        }
        
        optionsText.text = TranslationManager.instance.LoadTranslationData("OptionsTitle", TranslationManager.instance.SelectedLanguage);
        edgeScrollingText.text = TranslationManager.instance.LoadTranslationData("EdgeScrolling", TranslationManager.instance.SelectedLanguage);
        apagarSaveText.text = TranslationManager.instance.LoadTranslationData("ApagarSave", TranslationManager.instance.SelectedLanguage);
        languageText.text = TranslationManager.instance.LoadTranslationData("Language", TranslationManager.instance.SelectedLanguage);
        selectedLanguageText.text = TranslationManager.instance.LoadTranslationData("SelectedLanguage", TranslationManager.instance.SelectedLanguage);
    }

    /// <summary>
    /// Maps the language string to its index in languagesKeys; an unrecognised name gives 0, the
    /// same as "english".
    /// </summary>
    public int GetIdSelectedLanguage()
    {
        int id = 0;

        switch(TranslationManager.instance.SelectedLanguage)
        {
            
            case "english":
                id = 0;
                break;
            case "portuguese":
                id = 1;
                break;
            case "chinese":
                id = 2;
                break;
            case "russian":
                id = 3;
                break;
            case "spanish":
                id = 4;
                break;
            case "german":
                id = 5;
                break;
            case "japanese":
                id = 6;
                break;
            case "corean":
                id = 7;
                break;
            case "french":
                id = 8;
                break;
            case "italian":
                id = 9;
                break;
            default:
                id = 0;
                break;
        }
        return id;
    }

    /// <summary>
    /// Steps back one language with wrap-around: english (0) goes to 9 and portuguese (1) goes to
    /// 0.
    /// </summary>
    public void PreviousLanguage()
    {
        AudioManager.instance.PlayRandomClick();

        idLanguage = GetIdSelectedLanguage();

        if (idLanguage == 0)
        {
            idLanguage = 9;
        }
        else
        {
            idLanguage--;
        }

        // Saving the key, then setting SelectedLanguage, then reloading labels keeps the stored
        // value, the lookup language and the screen in agreement.
        FBPP.SetString("selectedLanguage", languagesKeys[idLanguage]);
        TranslationManager.instance.SelectedLanguage = languagesKeys[idLanguage];
        
        LoadMenuTranslations();
    }

    /// <summary>
    /// Steps forward one language with wrap-around: italian (9) goes to 0, and an unrecognised
    /// language counts as 0, so it goes to 1.
    /// </summary>
    public void NextLanguage()
    {
        AudioManager.instance.PlayRandomClick();

        idLanguage = GetIdSelectedLanguage();

        if (idLanguage == 9)
        {
            idLanguage = 0;
        }
        else
        {
            idLanguage++;
        }

        FBPP.SetString("selectedLanguage", languagesKeys[idLanguage]);
        TranslationManager.instance.SelectedLanguage = languagesKeys[idLanguage];
        
        LoadMenuTranslations();
    }

    public void OpenOptions()
    {
        AudioManager.instance.PlayRandomClick();

        // The activeSelf check stops a second click from firing "show" again while the panel is
        // open.
        if (!optionMenu.activeSelf)
        {
            optionMenu.SetActive(true);
            anim.SetTrigger("show");
        }
    }

    /// <summary>
    /// playSound is false when PauseManager closes the menu, so an unpause makes no extra click.
    /// </summary>
    public void CloseOptions(bool playSound = true)
    {
        if (playSound) AudioManager.instance.PlayRandomClick();

        if (optionMenu.activeSelf)
        {
            anim.SetTrigger("hide");
            // The panel stays active while the hide animation plays and is deactivated by
            // HideOptions one second later.
            StartCoroutine(HideOptions());

            if (apagarSaveConfirm.activeSelf)
            {
                // An open delete confirmation is closed silently together with the options, so it
                // is not left on screen.
                CloseDeleteConfirm(false);
            }
        }
    }


    /// <summary>
    /// Without this delay, deactivating at once would cut off the hide animation.
    /// </summary>
    public IEnumerator HideOptions()
    {
        yield return new WaitForSeconds(1.0f);
        optionMenu.SetActive(false);
    }
    
    //Apagar save
    public void OpenDeleteConfirm()
    {
        AudioManager.instance.PlayRandomClick();
        // Activated before LoadMenuTranslations so the confirmation texts pass its activeSelf
        // check and are filled in the current language.
        apagarSaveConfirm.SetActive(true);
        LoadMenuTranslations();
        apagarSaveConfirmAnim.SetTrigger("show");
    }

    public void CloseDeleteConfirm(bool playSound = true)
    {   
        if (playSound) AudioManager.instance.PlayRandomClick();
        // Like CloseOptions, it hides by animation first, and HideDeleteConfirm deactivates the
        // panel a second later.
        apagarSaveConfirmAnim.SetTrigger("hide");
        StartCoroutine(HideDeleteConfirm());
    }

    public IEnumerator HideDeleteConfirm()
    {
        yield return new WaitForSeconds(1.0f);
        apagarSaveConfirm.SetActive(false);
    }

    public void DeleteSave()
    {
        // Erases every stored key (volumes, language, screen mode, edge scrolling and progress),
        // so the Title scene's Start falls back to its defaults.
        FBPP.DeleteAll();
        SceneManager.LoadScene("Title");
    }

    //Volume da musica
    public void SetVolumeMusic(float volume)
    {
        // Intended for the music slider; the value is applied through AudioManager and stored
        // under "VolumeMusic" for the next Start.
        AudioManager.instance.SetMusicsVolumes(volume);
        FBPP.SetFloat("VolumeMusic", volume);
    }

    public void SetVolumeFx(float volume)
    {
        // Searches the tag again on each slider change, so SFX objects present now get the new
        // volume.
        sfxs = GameObject.FindGameObjectsWithTag("SFX");
        foreach(GameObject ad in sfxs)
        {
            ad.GetComponent<AudioSource>().volume = volume;
        }

        FBPP.SetFloat("VolumeFX", volume);
    }

    //Toggle fullscreen
    public void ToogleFullScreen()
    {
        AudioManager.instance.PlayRandomClick();

        // Leaving full screen picks a window at 85% of the desktop size, e.g. 1920x1080
        // becomes 1632x918, always at 60 Hz.
        if (Screen.fullScreen)
        {
            // Runs when the game is currently fullscreen and switches it to windowed. Both
            // branches set fullScreenMode before calling SetResolution and pass the same mode to
            // both.
            fullScreenButton.image.sprite = fullScreenOff;
            var switchMode = FullScreenMode.Windowed;
            Screen.fullScreenMode = switchMode;
            var resolution = Screen.currentResolution;
            var width = (int)(resolution.width * 0.85f);
            var height = (int)(resolution.height * 0.85f);
            Screen.SetResolution(width, height, switchMode, 60);
            // The stored 0 or 1 is what Start hands to SetScreen on the next launch.
            FBPP.SetInt("fullscreen", 0);
        }
        else
        {
            fullScreenButton.image.sprite = fullScreenOn;
            var switchMode = FullScreenMode.ExclusiveFullScreen;
            Screen.fullScreenMode = switchMode;
            var resolution = Screen.currentResolution;
            Screen.SetResolution(resolution.width, resolution.height, switchMode, 60);
            FBPP.SetInt("fullscreen", 1);
        }
    }

    /// <summary>
    /// Applies a stored screen mode without a click sound and without saving, for use from Start.
    /// The result matches ToogleFullScreen for the same target mode.
    /// </summary>
    public void SetScreen(int fullscreen)
    {
        if (fullscreen == 0)
        {
            fullScreenButton.image.sprite = fullScreenOff;
            var switchMode = FullScreenMode.Windowed;
            Screen.fullScreenMode = switchMode;
            var resolution = Screen.currentResolution;
            var width = (int)(resolution.width * 0.85f);
            var height = (int)(resolution.height * 0.85f);
            Screen.SetResolution(width, height, switchMode, 60);
        }
        else
        {
            fullScreenButton.image.sprite = fullScreenOn;
            var switchMode = FullScreenMode.ExclusiveFullScreen;
            Screen.fullScreenMode = switchMode;
            var resolution = Screen.currentResolution;
            Screen.SetResolution(resolution.width, resolution.height, switchMode, 60);
        }
    }

    public void ToogleEdgeScrolling()
    {
        // The stored flag, not the edgeScrolling field, decides the new state, and the button
        // sprite is updated with it.
        AudioManager.instance.PlayRandomClick();

        if (FBPP.GetBool("edgeScrolling"))
        {
            edgeScrollingButton.image.sprite = fullScreenOff;
            FBPP.SetBool("edgeScrolling", false);
        }
        else
        {
            edgeScrollingButton.image.sprite = fullScreenOn;
            FBPP.SetBool("edgeScrolling", true);
        }
    }
    //Sair do jogo
    public void QuitGame()
    {
        // Reset to false before quitting, so it is stored as false on the next launch.
        FBPP.SetBool("ShowedFinalMessageOnce", false);
        AudioManager.instance.PlayRandomClick();

        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
}
