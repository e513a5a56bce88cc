/*
 * Opens a victory panel once the saved all-cats flag is true for every painting, provided it has
 * not already been shown. Start hides the canvas and then opens the panel if CheckVictory passes
 * and ShowedFinalMessageOnce is false. Opening sets that flag, and AudioManager's Start clears it
 * again. While open, music pauses for the length of the completion sound. Closing resumes music if
 * it stopped and turns the canvas off after the hide animation. Two other methods play a click and
 * open store pages.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class FinalMessageManager : MonoBehaviour
{
    [SerializeField] Animator anim;
    [SerializeField] GameObject panel;
    [SerializeField] GameObject canvas;

    [SerializeField] string type;
    [SerializeField] TextMeshProUGUI finalMessageText;

    // Start is called before the first frame update
    void Start()
    {
        canvas.SetActive(false);

        if (CheckVictory() && !(FBPP.GetBool("ShowedFinalMessageOnce")))
        {
            OpenMessagePanel();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool CheckVictory()
    {
        // A demo needs only paintings 0 and 1. Any other type value needs paintings 0 through 9.
        if (type == "demo")
        {
            if (FBPP.GetBool("FoundAllCatsPaint0") &&
            FBPP.GetBool("FoundAllCatsPaint1"))
            {
                return true;
            }

            return false;
        }
        else
        {

            if (FBPP.GetBool("FoundAllCatsPaint0") &&
            FBPP.GetBool("FoundAllCatsPaint1") &&
            FBPP.GetBool("FoundAllCatsPaint2") &&
            FBPP.GetBool("FoundAllCatsPaint3") &&
            FBPP.GetBool("FoundAllCatsPaint4") &&
            FBPP.GetBool("FoundAllCatsPaint5") &&
            FBPP.GetBool("FoundAllCatsPaint6") &&
            FBPP.GetBool("FoundAllCatsPaint7") &&
            FBPP.GetBool("FoundAllCatsPaint8") &&
            FBPP.GetBool("FoundAllCatsPaint9"))
            {
                return true;
            }

            return false;
        }
    }
    public void OpenMessagePanel()
    {
        canvas.SetActive(true);
        finalMessageText.text = TranslationManager.instance.LoadTranslationData("VictoryMessage", TranslationManager.instance.SelectedLanguage);
        // Set as soon as the panel opens, so closing early still counts as shown.
        FBPP.SetBool("ShowedFinalMessageOnce", true);

        StartCoroutine(OpenMessagePanelEnum());
    }

    public IEnumerator OpenMessagePanelEnum()
    {

        anim.SetTrigger("show");
        AudioManager.instance.Music.Pause();
        AudioManager.instance.FaseCompleta.Play();

        float musicDuration = AudioManager.instance.FaseCompleta.clip.length;

        yield return new WaitForSeconds(musicDuration);

        // Restarts music only if nothing restarted it already, for example when the panel was
        // closed before the sound ended.
        if (AudioManager.instance.Music.isPlaying == false)
        {
            AudioManager.instance.Music.Play();
        }



    }

    public void CloseMessagePanel(bool playSound = true)
    {


        // Music resumes on close even if the completion sound is still playing.
        if (AudioManager.instance.Music.isPlaying == false)
        {
            AudioManager.instance.Music.Play();
        }
        if (playSound) AudioManager.instance.PlayRandomClick();
        if (panel.activeSelf)
        {
            anim.SetTrigger("hide");
            StartCoroutine(HideMessagePanel());
        }

    }

    public IEnumerator HideMessagePanel()
    {
        // One second lets the hide animation play before the canvas is turned off.
        yield return new WaitForSeconds(1f);
        canvas.SetActive(false);
    }

    public void OpenSteamPage()
    {
        AudioManager.instance.PlayRandomClick();

        Application.OpenURL("https://store.steampowered.com/developer/FenlaVia");
    }

    public void OpenGamePage()
    {
        AudioManager.instance.PlayRandomClick();
        Application.OpenURL("https://store.steampowered.com/app/2807600/Meowsterpiece_Museum/");
    }
}
