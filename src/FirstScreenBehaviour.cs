/*
 * Shows a translated first-screen message and, after three seconds, a translated press-any-key
 * prompt. The first key press after that loads Title. pressKeyActive blocks keys before the prompt
 * appears, and clearing pressOnce makes every later press do nothing, so GotoScene is asked for
 * only once.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class FirstScreenBehaviour : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI message;

    [SerializeField] TextMeshProUGUI pressAnyKeyText;
    [SerializeField] LevelLoaderBehaviour levelLoader;
    bool pressOnce = true;
    bool pressKeyActive;
    // Start is called before the first frame update
    void Start()
    {
        pressAnyKeyText.text = TranslationManager.instance.LoadTranslationData("PressAnyKey", TranslationManager.instance.SelectedLanguage);

        pressAnyKeyText.gameObject.SetActive(false);

        message.text = TranslationManager.instance.LoadTranslationData("FirstScreenMessage", TranslationManager.instance.SelectedLanguage);

        StartCoroutine(ActivePressKey());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown && pressOnce && pressKeyActive)
        {
            pressOnce = false;
            levelLoader.GotoScene("Title");
        }
    }

    IEnumerator ActivePressKey()
    {
        yield return new WaitForSeconds(3f);
        pressKeyActive = true;
        pressAnyKeyText.gameObject.SetActive(true);
    }
}
