/*
 * Fills the four title-screen labels with strings for the selected language at Start and again
 * every frame, so a language change made while this screen is open shows at once.
 */
using TMPro;
using UnityEngine;

public class ChangeTitleTextsTranslation : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI optionText, playText, quitText, creditsText;
    void Start()
    {
        UpdateTexts();
    }


    void Update()
    {
        UpdateTexts();
    }

    public void UpdateTexts()
    {
        optionText.text = TranslationManager.instance.LoadTranslationData("Options", TranslationManager.instance.SelectedLanguage);
        playText.text = TranslationManager.instance.LoadTranslationData("Play", TranslationManager.instance.SelectedLanguage);
        quitText.text = TranslationManager.instance.LoadTranslationData("Quit", TranslationManager.instance.SelectedLanguage);
        creditsText.text = TranslationManager.instance.LoadTranslationData("CreditsVertical", TranslationManager.instance.SelectedLanguage);
    }
}
