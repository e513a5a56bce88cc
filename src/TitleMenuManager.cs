/*
 * Opens and closes the title screen's options and credits panels with animations. Each toggle
 * plays a click unless told not to, then checks whether its panel is active. An inactive panel is
 * enabled and sent the "show" trigger. An active panel stays enabled while it receives the "hide"
 * trigger, and a coroutine disables it half a second later. The credits labels are filled from
 * TranslationManager each time that panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TitleMenuManager : MonoBehaviour
{
    #region Panels
    [Header("Panels")]
    [SerializeField] private GameObject titleOptionMenu;

    [SerializeField] private GameObject creditsMenu;
    #endregion
    #region Animators
    [Header("Animators")]
    [SerializeField] private Animator anim;
    [SerializeField] private Animator creditsAnim;
    #endregion
    [Header("Texts")]
    #region Credits
    [SerializeField] private TextMeshProUGUI titleCredits;
    [SerializeField] private TextMeshProUGUI role1;
    [SerializeField] private TextMeshProUGUI role2;
    [SerializeField] private TextMeshProUGUI role3;
    [SerializeField] private TextMeshProUGUI role4;
    #endregion

    #region Initialization
    void Start()
    {
        // Credits start hidden, so the first OpenCloseCredits call takes the opening branch.
        creditsMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    #region Options
    public void OpenCloseOptionsMenu(bool playSound = true)
    {
        if (playSound)
        {
            AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        }

        if (!titleOptionMenu.activeSelf)
        {
            titleOptionMenu.SetActive(true);
            anim.SetTrigger("show");
        }
        else
        {
            // The panel stays active so its animator can still play the hide animation;
            // HideOptions switches it off afterwards.
            titleOptionMenu.SetActive(true);
            anim.SetTrigger("hide");
            StartCoroutine(HideOptions());
        }
    }
    /// <summary>
    /// This must run through StartCoroutine; the 0.5 second wait gives the hide animation time
    /// before the panel is disabled.
    /// </summary>
    public IEnumerator HideOptions()
    {
        yield return new WaitForSeconds(0.5f);
        titleOptionMenu.SetActive(false);
    }

    #endregion

    #region Credits
    public void OpenCloseCredits(bool playSound = true)
    {
        if (playSound)
        {
            AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        }
        if (!creditsMenu.activeSelf)
        {
            creditsMenu.SetActive(true);
            // The labels are filled before the show trigger fires, so the panel appears in the
            // language selected at the moment it opens.
            UpdateCreditsTexts();
            creditsAnim.SetTrigger("show");
        }
        else
        {
            creditsMenu.SetActive(true);
            creditsAnim.SetTrigger("hide");
            StartCoroutine(HideCredits());
        }
    }
    /// <summary>
    /// This is the credits counterpart of HideOptions, with the same half-second delay before the
    /// panel is disabled.
    /// </summary>
    public IEnumerator HideCredits()
    {
        yield return new WaitForSeconds(0.5f);
        creditsMenu.SetActive(false);
    }
    public void UpdateCreditsTexts()
    {
        titleCredits.text = TranslationManager.instance.LoadTranslationData("Credits", TranslationManager.instance.SelectedLanguage);
        role1.text = TranslationManager.instance.LoadTranslationData("Production", TranslationManager.instance.SelectedLanguage);
        role2.text = TranslationManager.instance.LoadTranslationData("Programming", TranslationManager.instance.SelectedLanguage);
        role3.text = TranslationManager.instance.LoadTranslationData("Art", TranslationManager.instance.SelectedLanguage);
        role4.text = TranslationManager.instance.LoadTranslationData("Soundtrack", TranslationManager.instance.SelectedLanguage);
    }

    #endregion
}
