/*
 * When the item is selected, writes its translated name and description, joined by a colon, into
 * the shared InventoryDescription label; Start finds that label by name, so it must already exist
 * in the scene then.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InventoryItemBehaviour : MonoBehaviour {
    [SerializeField] private int id;

    private TextMeshProUGUI inventoryDescription;

    // Start is called before the first frame update
    void Start()
    {
        inventoryDescription = GameObject.Find("InventoryDescription").GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SelectItem() {
        AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        inventoryDescription.text = TranslationManager.instance.LoadTranslationData("ItemName" + id, TranslationManager.instance.SelectedLanguage) + ": " + TranslationManager.instance.LoadTranslationData("SpecialItemDescription" + id, TranslationManager.instance.SelectedLanguage);
    }
}
