/*
 * Copies the wallpaper for the saved level index from StreamingAssets into a folder under the
 * user's Downloads and shows a translated confirmation panel. DownloadWallpaper starts the panel
 * coroutine and then copies the file in the same call. The close methods play the hide animation
 * and turn the canvas off later.
 */
using System.Collections;
using System.IO;
using TMPro;
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
    [SerializeField] PaintingsInfo paintingsInfo;
    [SerializeField] Animator downloadAnim;
    [SerializeField] GameObject downloadPanel, downloadCanvas;
    [SerializeField] TextMeshProUGUI donwloadMessageText;

    int idLevel, currentId;

    void Start()
    {

    }



    void Update()
    {

    }
    public void DownloadWallpaper()
    {

        // Zero-based level index from the FBPP save, 0 when absent. It must be a valid index into
        // both painting arrays.
        idLevel = FBPP.GetInt("idLevel", 0);
        currentId = idLevel;


        AudioManager.instance.SelecaoNivel.Play();
        AudioManager.instance.PlayRandomClick();

        StartCoroutine(OpenDownloadMessagePanelEnum());

        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
        path += ("/Downloads/Meowsterpiece Museum/Wallpapers");

        // Does nothing if the folder already exists.
        System.IO.Directory.CreateDirectory(path);

        string savePath = path + "/" + paintingsInfo.PaintingsNames[currentId] + " - " + paintingsInfo.PaintingsPainters[currentId] + ".png";
        Debug.Log(savePath);


        // Wallpaper files are numbered from 1, so level 0 copies 1.png.
        int id = currentId + 1;


        // Passing true overwrites a file that already has this name.
        File.Copy(Application.streamingAssetsPath + "/Wallpapers/" + id.ToString() + ".png", savePath, true);


    }

    public IEnumerator OpenDownloadMessagePanelEnum()
    {
        donwloadMessageText.text = TranslationManager.instance.LoadTranslationData("DownloadMessage", TranslationManager.instance.SelectedLanguage);

        downloadCanvas.SetActive(true);
        downloadAnim.SetTrigger("show");
        yield return new WaitForSeconds(1f);

    }

    public void CloseDownloadMessagePanel(bool playSound = true)
    {
        if (playSound) AudioManager.instance.PlayRandomClick();
        // Only an open panel gets the hide trigger, so closing an already hidden panel just plays
        // the click.
        if (downloadPanel.activeSelf)
        {
            downloadAnim.SetTrigger("hide");
            StartCoroutine(HideDownloadMessagePanel());
        }

    }

    public IEnumerator HideDownloadMessagePanel()
    {
        yield return new WaitForSeconds(1f);
        // Turned off one second after the hide trigger, leaving time for the animation.
        downloadCanvas.SetActive(false);

    }

}
