/*
 * Runs the pause screen. It toggles GameManager's Paused flag with "show" and "hide" animation
 * triggers, and it shows how many of the 50 cats are left. It also rebuilds the inventory bar from
 * five stored item flags and refreshes translated labels. Start and each toggle both rebuild and
 * relabel, so the screen reflects the saved state whenever it opens.
 */
using UnityEngine;
using TMPro;

public class PauseManager : MonoBehaviour
{
    [SerializeField] private Animator pauseAnim;
    
    [Header("Texts")]
    [SerializeField] private TextMeshProUGUI catsCounterText;
    [SerializeField] private TextMeshProUGUI inventoryText;
    [SerializeField] private TextMeshProUGUI inventoryTitleText;
    [SerializeField] private TextMeshProUGUI resumeText;
    [SerializeField] private TextMeshProUGUI optionsText;
    [SerializeField] private TextMeshProUGUI menuText;

    [Header("Inventário")]
    [SerializeField] private GameObject inventoryBar;
    [SerializeField] private GameObject[] inventoryItens;
    /// <summary>
    /// Holds only the most recent instance created in InstantiateItens.
    /// </summary>
    private GameObject inventoryItemObj;
    
    // Start is called before the first frame update
    void Start()
    {
        UpdateTexts();
        InstantiateItens();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rebuilds the inventory bar from scratch. Old children are destroyed, then one copy of
    /// inventoryItens[i] is added for each flag that is set, in the fixed order praia, centro,
    /// parque, residencial, feira, using indices 0 to 4.
    /// </summary>
    public void InstantiateItens()
    {
        // Clearing first stops a repeated call from adding duplicate items.
        foreach(Transform itemToDestroy in inventoryBar.transform)
        {
            Destroy(itemToDestroy.gameObject);
        }
        
        // A missing flag counts as not collected.
        if (FBPP.GetBool("GotItemPraia", false))
        {
            inventoryItemObj = Instantiate(inventoryItens[0], transform.position, transform.rotation); 
            inventoryItemObj.transform.SetParent(inventoryBar.transform);
            // Resetting local scale and position after parenting keeps the item at the bar's own
            // scale.
            inventoryItemObj.transform.localScale = Vector3.one;
            inventoryItemObj.transform.localPosition = Vector3.zero;
        }
        
        if (FBPP.GetBool("GotItemCentro", false))
        {
            inventoryItemObj = Instantiate(inventoryItens[1], transform.position, transform.rotation); 
            inventoryItemObj.transform.SetParent(inventoryBar.transform);
            inventoryItemObj.transform.localScale = Vector3.one;
            inventoryItemObj.transform.localPosition = Vector3.zero;
        }
        
        if (FBPP.GetBool("GotItemParque", false))
        {
            inventoryItemObj = Instantiate(inventoryItens[2], transform.position, transform.rotation); 
            inventoryItemObj.transform.SetParent(inventoryBar.transform);
            inventoryItemObj.transform.localScale = Vector3.one;
            inventoryItemObj.transform.localPosition = Vector3.zero;
        }
        
        if (FBPP.GetBool("GotItemResidencial", false))
        {
            inventoryItemObj = Instantiate(inventoryItens[3], transform.position, transform.rotation); 
            inventoryItemObj.transform.SetParent(inventoryBar.transform);
            inventoryItemObj.transform.localScale = Vector3.one;
            inventoryItemObj.transform.localPosition = Vector3.zero;
        }

        if (FBPP.GetBool("GotItemFeira", false))
        {
            inventoryItemObj = Instantiate(inventoryItens[4], transform.position, transform.rotation); 
            inventoryItemObj.transform.SetParent(inventoryBar.transform);
            inventoryItemObj.transform.localScale = Vector3.one;
            inventoryItemObj.transform.localPosition = Vector3.zero;
        }
    }

    public void OpenClosePause()
    {

        UpdateTexts();
        InstantiateItens();

        // Shows the remaining cats; for example, 12 rescued gives "38".
        catsCounterText.text = (50 - GameManager.instance.CatsCounter).ToString();
        
        if (GameManager.instance.Paused)
        {
            GameManager.instance.Paused = false;
            pauseAnim.SetTrigger("hide");

            // Closes the options menu without a click sound if it is active while unpausing.
            if (GameManager.instance.MenuManager.gameObject.activeSelf)
            {
                GameManager.instance.MenuManager.CloseOptions(false);
            }
            
            // Clears the inventory text so the next open starts empty.
            inventoryText.text = "";
        }
        else
        {
            GameManager.instance.Paused = true;
            pauseAnim.SetTrigger("show");   
        }
    }

    /// <summary>
    /// Loads the pause labels in the current language. MenuManager also calls it after a language
    /// change, so the pause screen follows.
    /// </summary>
    public void UpdateTexts()
    {
        inventoryText.text = "";
        inventoryTitleText.text = TranslationManager.instance.LoadTranslationData("Inventory", TranslationManager.instance.SelectedLanguage);
        resumeText.text = TranslationManager.instance.LoadTranslationData("Resume", TranslationManager.instance.SelectedLanguage);
        optionsText.text = TranslationManager.instance.LoadTranslationData("Options", TranslationManager.instance.SelectedLanguage);
        menuText.text = TranslationManager.instance.LoadTranslationData("Menu", TranslationManager.instance.SelectedLanguage);
    }
}
