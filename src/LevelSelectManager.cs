/*
 * Builds the level select screen from three slots, showing the previous, current and next painting
 * around the saved idLevel and wrapping at both ends of paintingsInfo. Each slot gets its sprite,
 * name, painter and year, the number of cats left, an enabled button or a warning depending on
 * PaintingsAvailables, and a download icon once that painting is complete. Visitors are assigned
 * to random paintings once, that assignment is saved, and each visitor is then shown in whichever
 * slot holds its painting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Steamworks;

public class LevelSelectManager : MonoBehaviour {
    [SerializeField] private Animator downloadAnim;
    [SerializeField] private GameObject downloadPanel;
    [SerializeField] private GameObject downloadCanvas;
    [SerializeField] private Button paintingPreviousButton;
    [SerializeField] private Button paintingCurrentButton;
    [SerializeField] private Button paintingNextButton;
    [SerializeField] private Image paintingPrevious;
    [SerializeField] private Image paintingCurrent;
    [SerializeField] private Image paintingNext;
    [SerializeField] private Image downloadIconPrevious;
    [SerializeField] private Image downloadIconCurrent;
    [SerializeField] private Image downloadIconNext;
    [SerializeField] private GameObject fullversionWarningPrevious;
    [SerializeField] private GameObject fullversionWarningCurrent;
    [SerializeField] private GameObject fullversionWarningNext;
    [SerializeField] private TextMeshProUGUI paintingNamePrevious;
    [SerializeField] private TextMeshProUGUI paintingPainterPrevious;
    [SerializeField] private TextMeshProUGUI paintingYearPrevious;
    [SerializeField] private TextMeshProUGUI paintingNameCurrent;
    [SerializeField] private TextMeshProUGUI paintingPainterCurrent;
    [SerializeField] private TextMeshProUGUI paintingYearCurrent;
    [SerializeField] private TextMeshProUGUI paintingNameNext;
    [SerializeField] private TextMeshProUGUI paintingPainterNext;
    [SerializeField] private TextMeshProUGUI paintingYearNext;
    /// <summary>
    /// Visitor i has one object in each of these three arrays. The loops use
    /// visitorsCurrent.Length, so the other two arrays need at least as many entries.
    /// </summary>
    [SerializeField] private GameObject[] visitorsCurrent;
    [SerializeField] private GameObject[] visitorsPrevious;
    [SerializeField] private GameObject[] visitorsNext;
    [SerializeField] private PaintingsInfo paintingsInfo;
    private int idLevel;
    private int previousId;
    private int nextId;
    private int currentId;
    /// <summary>
    /// The last valid painting index, Paintings.Length - 1; the wrap-around below depends on it.
    /// </summary>
    private int maxId;

    private string nomeCenarioPrevious;
    private string nomeCenarioCurrent;
    private string nomeCenarioNext;

    public int MaxId { get => maxId; set => maxId = value; }

    private void Start() {
        // The visitor assignment runs only once; after that, the saved ids are reused on every
        // visit.
        if (FBPP.GetBool("SortedVisitorsOnce", false) == false) {
            SortVisitors();
        }
        downloadCanvas.SetActive(false);

        paintingPreviousButton.gameObject.SetActive(false);
        paintingCurrentButton.gameObject.SetActive(false);
        paintingNextButton.gameObject.SetActive(false);

        downloadIconPrevious.gameObject.SetActive(false);
        downloadIconCurrent.gameObject.SetActive(false);
        downloadIconNext.gameObject.SetActive(false);

        // Destroys the GameManager component held in the static instance, not its GameObject.
        Destroy(GameManager.instance);

        MaxId = paintingsInfo.Paintings.Length - 1;

        idLevel = FBPP.GetInt("idLevel", 0);

        currentId = idLevel;
        // Neighbours wrap around: with five paintings MaxId is 4, so idLevel 0 gives previous 4
        // and next 1, and idLevel 4 gives next 0.
        nextId = idLevel + 1;
        previousId = idLevel - 1;

        if(nextId > MaxId) {
            nextId = 0;
        }
        if(previousId < 0) {
            previousId = MaxId;
        }

        // Needs the three ids set above, so it has to run after the wrap-around.
        SetVisitors();

        // Uses the same "Paint" + id prefix as gameplay keys, for example "Paint2CatsCounter".
        nomeCenarioPrevious = "Paint" + previousId;
        nomeCenarioCurrent = "Paint" + currentId;
        nomeCenarioNext = "Paint" + nextId;

        paintingPrevious.sprite = paintingsInfo.Paintings[previousId];
        paintingCurrent.sprite = paintingsInfo.Paintings[currentId];
        paintingNext.sprite = paintingsInfo.Paintings[nextId];

        paintingNamePrevious.text = paintingsInfo.PaintingsNames[previousId];
        paintingPainterPrevious.text = paintingsInfo.PaintingsPainters[previousId] + ", " + paintingsInfo.PaintingsYears[previousId];
        // The label receives the number of cats left, 50 minus the saved counter, so an unplayed
        // painting shows 50.
        paintingYearPrevious.text = (50 - FBPP.GetInt(nomeCenarioPrevious + "CatsCounter", 0)).ToString();

        paintingNameCurrent.text = paintingsInfo.PaintingsNames[currentId];
        paintingPainterCurrent.text = paintingsInfo.PaintingsPainters[currentId] + ", " + paintingsInfo.PaintingsYears[currentId];
        paintingYearCurrent.text = (50 - FBPP.GetInt(nomeCenarioCurrent + "CatsCounter", 0)).ToString();

        paintingNameNext.text = paintingsInfo.PaintingsNames[nextId];
        paintingPainterNext.text = paintingsInfo.PaintingsPainters[nextId] + ", " + paintingsInfo.PaintingsYears[nextId];
        paintingYearNext.text = (50 - FBPP.GetInt(nomeCenarioNext + "CatsCounter", 0)).ToString();

        // An unavailable painting still shows its button, but disabled and with the fullversion
        // warning; an available one shows the button enabled with the warning hidden.
        if (paintingsInfo.PaintingsAvailables[previousId] == false) {
            paintingPreviousButton.interactable = false;
            paintingPreviousButton.gameObject.SetActive(true);
            fullversionWarningPrevious.SetActive(true);
        }
        else {
            paintingPreviousButton.interactable = true;
            paintingPreviousButton.gameObject.SetActive(true);
            fullversionWarningPrevious.SetActive(false);
        }

        if (paintingsInfo.PaintingsAvailables[currentId] == false) {
            paintingCurrentButton.interactable = false;
            paintingCurrentButton.gameObject.SetActive(true);
            fullversionWarningCurrent.SetActive(true);
        }
        else {
            paintingCurrentButton.interactable = true;
            paintingCurrentButton.gameObject.SetActive(true);
            fullversionWarningCurrent.SetActive(false);
        }

        if (paintingsInfo.PaintingsAvailables[nextId] == false) {
            paintingNextButton.interactable = false;
            paintingNextButton.gameObject.SetActive(true);
            fullversionWarningNext.SetActive(true);
        }
        else {
            paintingNextButton.interactable = true;
            paintingNextButton.gameObject.SetActive(true);
            fullversionWarningNext.SetActive(false);
        }

        // The download icon appears only for paintings with a saved FoundAllCats flag.
        if (FBPP.GetBool("FoundAllCats" + nomeCenarioPrevious, false) == true) {
            downloadIconPrevious.gameObject.SetActive(true);
        }
        if (FBPP.GetBool("FoundAllCats" + nomeCenarioCurrent, false) == true) {
            downloadIconCurrent.gameObject.SetActive(true);
        }
        if (FBPP.GetBool("FoundAllCats" + nomeCenarioNext, false) == true) {
            downloadIconNext.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Marks the assignment as done first, then gives each visitor index a random painting id from
    /// 0 to Paintings.Length - 1, since the integer Random.Range excludes its upper bound.
    /// </summary>
    public void SortVisitors() {
        FBPP.SetBool("SortedVisitorsOnce", true);
        for (int i = 0; i < visitorsCurrent.Length; i++) {
            int idPainting = Random.Range(0, paintingsInfo.Paintings.Length);
            FBPP.SetInt("Visitor" + i + "IdPainting", idPainting);
        }
    }

    /// <summary>
    /// Reads each visitor's saved painting id, which defaults to 0, and activates its object in
    /// every slot with a matching id. With one or two paintings the slots share ids, so a visitor
    /// can appear in several slots at once.
    /// </summary>
    public void SetVisitors() {
        for (int i = 0; i < visitorsCurrent.Length; i++) {
            if(FBPP.GetInt("Visitor" + i + "IdPainting", 0) == currentId) {
                visitorsCurrent[i].SetActive(true);
            }
            else {
                visitorsCurrent[i].SetActive(false);
            }

            if (FBPP.GetInt("Visitor" + i + "IdPainting", 0) == previousId) {
                visitorsPrevious[i].SetActive(true);
            }
            else {
                visitorsPrevious[i].SetActive(false);
            }

            if (FBPP.GetInt("Visitor" + i + "IdPainting", 0) == nextId) {
                visitorsNext[i].SetActive(true);
            }
            else {
                visitorsNext[i].SetActive(false);
            }
        }
    }
}
