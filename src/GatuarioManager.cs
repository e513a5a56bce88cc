/*
 * Shows a gallery of rescued special cats. Start clears the detail panel and enables only the
 * buttons whose rescue flag is saved. SelectCat hides the panel, fills in the chosen cat's name,
 * translated story and photo, and shows the panel again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GatuarioManager : MonoBehaviour {
    [Header("Sprite")]
    [SerializeField] private Image catPhoto;

    [Header("Texts")]
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI catName;
    [SerializeField] private TextMeshProUGUI catDescription;

    [Header("Links")]
    [SerializeField] private Animator anim;
    [SerializeField] private Button[] botoesGatos;

    [Header("Cats Data")]
    [SerializeField] private string[] catsNames;
    [SerializeField] private string[] catsDescriptions;
    [SerializeField] private Sprite[] catsPhotos;

    private int idCurrentCat;

    // Start is called before the first frame update
    void Start()
    {
        // All buttons are disabled first and then re-enabled one by one. Indices 0 to 4 follow the
        // order of the five rescue keys below, so botoesGatos needs at least five entries.
        SelectCatInit(0);
        foreach (Button button in botoesGatos) {
            button.interactable = false;
        }
        if (FBPP.GetBool("RescuedSpecialCatPraia", false) == true) {
            botoesGatos[0].interactable = true;
        }
        if (FBPP.GetBool("RescuedSpecialCatCentro", false) == true) {
            botoesGatos[1].interactable = true;
        }
        if (FBPP.GetBool("RescuedSpecialCatParque", false) == true) {
            botoesGatos[2].interactable = true;
        }
        if (FBPP.GetBool("RescuedSpecialCatResidencial", false) == true) {
            botoesGatos[3].interactable = true;
        }
        if (FBPP.GetBool("RescuedSpecialCatFeira", false) == true) {
            botoesGatos[4].interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets only the translated title and blanks the name, description and photo.
    /// </summary>
    public void SelectCatInit(int idCat) {
        title.text = TranslationManager.instance.LoadTranslationData("RescuedCats", TranslationManager.instance.SelectedLanguage);
        catName.text = "";
        catDescription.text = "";
        catPhoto.sprite = null;
    }

    public void SelectCat(int idCat) {
        AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        StartCoroutine(SelectCatEnum(idCat));
    }

    IEnumerator SelectCatEnum(int idCat) {
        idCurrentCat = idCat;

        anim.SetTrigger("hide");

        // The one-second wait lets the hide animation play before the content changes; idCat must
        // be a valid index into catsNames and catsPhotos.
        yield return new WaitForSeconds(1);

        catName.text = catsNames[idCat];
        catDescription.text = TranslationManager.instance.LoadTranslationData("SpecialCatHistory" + idCat, TranslationManager.instance.SelectedLanguage);
        catPhoto.sprite = catsPhotos[idCat];

        anim.SetTrigger("show");

        yield return new WaitForSeconds(1);
    }
}
