/*
 * Runs the title screen's map picker, which shows one of five scenarios, numbered 0 to 4, with its
 * sprite, its translated name and a count of cats still to rescue. The chosen number lives in the
 * idCenario field and is saved through FBPP under the key "idCenario", so Start restores the last
 * choice. NextMap and PreviousMap step the field with wraparound and pass it to SelectCenario,
 * which redraws the panel, plays a click and saves the number. UpdateTexts refreshes the menu
 * labels and redraws the panel for the current field value in the selected language.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleMapManager : MonoBehaviour
{
    [Header("Texts")]
    [SerializeField] private TextMeshProUGUI nomeCenario;
    [SerializeField] private TextMeshProUGUI descricaoCenario;
    [SerializeField] private TextMeshProUGUI rescueButtonText;
    [SerializeField] private TextMeshProUGUI menuText, optionText, creditsText, quitText, catiaryText;
    [Header("Maps")]
    [SerializeField] private Image mapImage;
    /// <summary>
    /// Indexed by scenario number, so it needs at least five entries: scenarios 0 to 4 read
    /// mapsSprites[0] through mapsSprites[4].
    /// </summary>
    [SerializeField] private Sprite[] mapsSprites;
    /// <summary>
    /// Stays false until Start finishes its first SelectCenario call, so restoring the saved
    /// scenario does not play a click.
    /// </summary>
    private bool playsound;
    /// <summary>
    /// Current scenario number, from 0 to 4, stepped by NextMap and PreviousMap.
    /// </summary>
    private int idCenario;
    void Start()
    {
        // This runs before idCenario is loaded, so the panel is first drawn for scenario 0; the
        // SelectCenario call below then redraws it for the saved number.
        UpdateTexts();

        idCenario = FBPP.GetInt("idCenario", 0);
        // playsound is still false at this point, so this restore is silent.
        SelectCenario(FBPP.GetInt("idCenario", 0));

        playsound = true;



        Destroy(GameManager.instance);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateTexts()
    {
        rescueButtonText.text = TranslationManager.instance.LoadTranslationData("Rescue", TranslationManager.instance.SelectedLanguage);
        menuText.text = TranslationManager.instance.LoadTranslationData("Menu", TranslationManager.instance.SelectedLanguage);
        optionText.text = TranslationManager.instance.LoadTranslationData("Options", TranslationManager.instance.SelectedLanguage);
        creditsText.text = TranslationManager.instance.LoadTranslationData("Credits", TranslationManager.instance.SelectedLanguage);
        quitText.text = TranslationManager.instance.LoadTranslationData("Quit", TranslationManager.instance.SelectedLanguage);
        catiaryText.text = TranslationManager.instance.LoadTranslationData("Catiary", TranslationManager.instance.SelectedLanguage);


        // Draws the same scenario panel as SelectCenario but reads the field; a number outside 0
        // to 4 leaves the image and texts unchanged.
        switch (idCenario)
        {
            default:
                break;
            case 0:
                mapImage.sprite = mapsSprites[0];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Praia", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                // Each scenario counts down from 101 cats: a saved counter of 30 shows 101 - 30 =
                // 71, and a missing key reads as 0, which shows 101.
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("PraiaCatsCounter", 0));
                break;
            case 1:
                mapImage.sprite = mapsSprites[1];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Centro", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("CentroCatsCounter", 0));

                break;
            case 2:
                mapImage.sprite = mapsSprites[2];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Parque", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("ParqueCatsCounter", 0));

                break;
            case 3:
                mapImage.sprite = mapsSprites[3];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Residencial", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("ResidencialCatsCounter", 0));
                break;
            case 4:
                mapImage.sprite = mapsSprites[4];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Feira", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("FeiraCatsCounter", 0));
                break;



        }

    }

    /// <summary>
    /// The parameter shadows the field, so this method draws and saves the given number without
    /// changing idCenario.
    /// </summary>
    public void SelectCenario(int idCenario)
    {
        if (playsound)
        {
            AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        }


        // A number outside 0 to 4 falls to default, so nothing is redrawn, but the click still
        // plays and the number is still saved below.
        switch (idCenario)
        {
            default:
                break;
            case 0:
                mapImage.sprite = mapsSprites[0];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Praia", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("PraiaCatsCounter", 0));
                break;
            case 1:
                mapImage.sprite = mapsSprites[1];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Centro", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("CentroCatsCounter", 0));

                break;
            case 2:
                mapImage.sprite = mapsSprites[2];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Parque", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("ParqueCatsCounter", 0));

                break;
            case 3:
                mapImage.sprite = mapsSprites[3];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Residencial", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("ResidencialCatsCounter", 0));
                break;
            case 4:
                mapImage.sprite = mapsSprites[4];
                nomeCenario.text = TranslationManager.instance.LoadTranslationData("Feira", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text = TranslationManager.instance.LoadTranslationData("GatosResgatar", TranslationManager.instance.SelectedLanguage);
                descricaoCenario.text += ": " + (101 - FBPP.GetInt("FeiraCatsCounter", 0));
                break;



        }
        // Saved on every call, so the next Start reopens the title screen on this scenario.
        FBPP.SetInt("idCenario", idCenario);
    }

    /// <summary>
    /// Steps forward with wraparound: 3 becomes 4, and 4 becomes 0.
    /// </summary>
    public void NextMap()
    {
        if (idCenario == 4)
        {
            idCenario = 0;
        }
        else
        {
            idCenario += 1;
        }

        SelectCenario(idCenario);

    }

    /// <summary>
    /// Steps back with wraparound: 1 becomes 0, and 0 becomes 4.
    /// </summary>
    public void PreviousMap()
    {
        if (idCenario == 0)
        {
            idCenario = 4;
        }
        else
        {
            idCenario -= 1;
        }

        SelectCenario(idCenario);

    }
}
