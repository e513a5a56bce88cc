/*
 * Sets up the victory screen when it starts: it asks GameManager to process Steam achievements,
 * plays the SelecaoNivel audio source and fills three labels from TranslationManager in the
 * selected language. GoToSteamPage opens the developer's Steam store page in the system browser.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VictoryScreenBehaviour : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI message;
    [SerializeField] private TextMeshProUGUI followPage;
    [SerializeField] private TextMeshProUGUI menu;
    [SerializeField] private LevelLoaderBehaviour levelLoader;
    private bool pressOnce = true;
    private bool pressKeyActive;
    private void Start()
    {
        GameManager.instance.SteamAchievments();
        AudioManager.instance.SelecaoNivel.Play();

        message.text = TranslationManager.instance.LoadTranslationData("VictoryMessage", TranslationManager.instance.SelectedLanguage);
        followPage.text = TranslationManager.instance.LoadTranslationData("FollowPage", TranslationManager.instance.SelectedLanguage);
        menu.text = TranslationManager.instance.LoadTranslationData("Menu", TranslationManager.instance.SelectedLanguage);
    }

    public void GoToSteamPage()
    {
        Application.OpenURL("https://store.steampowered.com/developer/FenlaVia");
    }
}
