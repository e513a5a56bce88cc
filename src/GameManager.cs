/*
 * Runs one painting level. It loads the saved level index, builds the hidden and found cat layers
 * for that painting, restores saved progress, and then handles each painted cat, the hint search
 * and pause input. StartGame sets nomeCenario, which prefixes every per-level FBPP key that
 * PaintCat, SearchCat and LevelComplete read or write, so it has to run before them. PaintCat
 * updates the counter and the all-found flag, then calls SteamAchievments and chooses the next
 * scene. Other scripts reach this object through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using Steamworks;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;



public class GameManager : MonoBehaviour
{
    //SINGLETON
    public static GameManager instance = null;

    [Header("Links")]
    [SerializeField] private GameObject heartsParticles;
    [SerializeField] private GameObject sparksParticles;
    [SerializeField] private GameObject catsFound;
    [SerializeField] private TextMeshProUGUI catsCounterText;
    [SerializeField] private SpriteRenderer bg;
    [SerializeField] private GameObject bgObject;
    [SerializeField] private LevelLoaderBehaviour levelLoader;
    [SerializeField] private GameObject searchButton;
    [SerializeField] private TextMeshProUGUI searchButtonText;
    [SerializeField] private SearchButtonBehaviour searchButtonBehaviour;
    [SerializeField] private CameraDrag cameraDrag;
    /// <summary>
    /// Indexed by the saved idLevel, as are catsFoundPSBPrefab and bgSprites, so all three need an
    /// entry for every level index in use; children of matching entries pair up by name.
    /// </summary>
    [SerializeField] private GameObject[] catsPSBPrefab;
    [SerializeField] private GameObject[] catsFoundPSBPrefab;
    [SerializeField] private Sprite[] bgSprites;

    [Header("Managers")]
    [SerializeField] private PauseManager pauseManager;
    [SerializeField] private MenuManager menuManager;

    [Header("Configuration")]
    [SerializeField] private int maxHints;
    [SerializeField] private float rechargeTime;

    //VARIABLES
    private Vector3 mousePosition;
    private Vector3 mouseWorldPosition;

    /// <summary>
    /// Number of cats painted in the current level. StartGame restores it from the key nomeCenario
    /// + "CatsCounter", and PaintCat writes it back after each paint.
    /// </summary>
    private int catsCounter = 0;

    private bool bg2Active = false;

    private Animator catsFoundAnim;
    private Animator specialItemPanelAnim;
    private Animator specialCatPanelAnim;

    private bool paused = false;

    private Transform[] catsPrefabsTransforms;
    /// <summary>
    /// Captured once in StartGame; PaintCat searches it by name to reveal the painted version of a
    /// cat.
    /// </summary>
    private Transform[] catsFoundPrefabsTransforms;

    private int idLevel;

    /// <summary>
    /// Per-level key prefix, "Paint" + idLevel, so idLevel 3 gives "Paint3". LevelLoaderBehaviour
    /// also reads it through NomeCenario.
    /// </summary>
    private string nomeCenario;

    private GameObject psbObject;
    private GameObject psbObjectFound;

    private int hintsUsed;

    private bool hintRecharging;

    private int cameraHeight;

    /// <summary>
    /// Screen size recorded in StartGame; Update reloads the scene when it changes.
    /// </summary>
    private Vector2 screenResolution;

    // GETTERS AND SETTERS
    public bool Paused { get => paused; set => paused = value; }
    public int CatsCounter { get => catsCounter; set => catsCounter = value; }
    public PauseManager PauseManager { get => pauseManager; set => pauseManager = value; }
    public MenuManager MenuManager { get => menuManager; set => menuManager = value; }
    public float RechargeTime { get => rechargeTime; set => rechargeTime = value; }
    public bool HintRecharging { get => hintRecharging; set => hintRecharging = value; }
    public string NomeCenario { get => nomeCenario; set => nomeCenario = value; }
    public SearchButtonBehaviour SearchButtonBehaviour { get => searchButtonBehaviour; set => searchButtonBehaviour = value; }
    public LevelLoaderBehaviour LevelLoader { get => levelLoader; set => levelLoader = value; }
    public GameObject SparksParticles { get => sparksParticles; set => sparksParticles = value; }

    /// <summary>
    /// The first GameManager becomes the static instance and is kept across scene loads; a later
    /// duplicate has its GameObject destroyed.
    /// </summary>
    private void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else if (instance != this) { Destroy(gameObject); }
        instance.StartGame();
    }

    public void StartGame() {
        screenResolution = new Vector2(Screen.width, Screen.height);
        // Used by SearchCat to measure how far a cat's top edge is from the top of the screen.
        cameraHeight = Camera.main.pixelHeight;

        // idLevel indexes bgSprites and both prefab arrays below, so a saved value outside their
        // range throws here.
        idLevel = FBPP.GetInt("idLevel", 0);

        catsFoundAnim = catsFound.GetComponent<Animator>();

        catsFound.SetActive(false);

        bg.sprite = bgSprites[idLevel];
        // Spawns the layer at the prefab's own position and parents it to the background object.
        psbObject = Instantiate(catsPSBPrefab[idLevel], catsPSBPrefab[idLevel].transform.position, transform.rotation);
        psbObject.transform.SetParent(bgObject.transform);

        psbObjectFound = Instantiate(catsFoundPSBPrefab[idLevel], catsFoundPSBPrefab[idLevel].transform.position, transform.rotation);
        psbObjectFound.transform.SetParent(bgObject.transform);

        // With idLevel 3, the counter key becomes "Paint3CatsCounter" and a cat named X is tracked
        // under "PaintedPaint3X".
        nomeCenario = "Paint" + idLevel;

        if (FBPP.GetBool("FoundAllCats" + nomeCenario, false)) {
            searchButton.SetActive(false);
        }

        hintRecharging = FBPP.GetBool("HintRecharging" + nomeCenario, false);

        catsCounter = FBPP.GetInt(nomeCenario + "CatsCounter", 0);

        // GetComponentsInChildren also returns the root Transform. Each entry is switched on, then
        // switched off again if its painted flag is set, so painted cats stay hidden after a
        // reload.
        catsPrefabsTransforms = psbObject.GetComponentsInChildren<Transform>();
        foreach (Transform transform in catsPrefabsTransforms) {
            transform.gameObject.SetActive(true);
            if (FBPP.GetBool("Painted" + nomeCenario + transform.name, false)) {
                transform.gameObject.SetActive(false);
            }
        }

        // This first pass switches off everything, the root included; the second pass switches
        // back on only the names flagged as painted.
        catsFoundPrefabsTransforms = psbObjectFound.GetComponentsInChildren<Transform>();
        foreach (Transform transform in catsFoundPrefabsTransforms) {
            transform.gameObject.SetActive(false);
        }
        foreach (Transform transform in catsFoundPrefabsTransforms) {
            if (FBPP.GetBool("Painted" + nomeCenario + transform.name, false)) {
                transform.gameObject.SetActive(true);
            }
        }
        // The first pass above also switched off the root of the found layer, so it is re-enabled
        // here to let its active children show.
        psbObjectFound.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // A resolution change destroys this persistent object and reloads the scene, so a fresh
        // GameManager runs StartGame with the new screen and camera sizes.
        if (screenResolution.x != Screen.width || screenResolution.y != Screen.height) {
            Destroy(instance.gameObject);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        if (Keyboard.current.escapeKey.wasPressedThisFrame) {
            pauseManager.OpenClosePause();
        }
        // Pausa do jogo com o botão direito do mouse
        if (Mouse.current.rightButton.wasPressedThisFrame) {
            pauseManager.OpenClosePause();
        }
    }

    public IEnumerator CheckVictoryEnum() {
        yield return new WaitForSeconds(3);
        levelLoader.GotoScene("Victory");
    }

    /// <summary>
    /// Paints one hidden cat in about 0.7 seconds: brush sound, a 0.2 s wait, meow and hearts, a
    /// 0.2 s wait, the found version appears, a 0.3 s wait, then the hidden cat is switched off and
    /// counted.
    /// </summary>
    public IEnumerator PaintCat(GameObject gameObjectToDestroy) {
        AudioManager.instance.PlayRandomPincel();
        yield return new WaitForSeconds(0.2f);
        AudioManager.instance.PlayRandomMiado();

        // StartGame reads this same key to hide the cat and show its found version on the next
        // load.
        FBPP.SetBool("Painted" + nomeCenario + gameObjectToDestroy.name, true);

        GameObject hearts = Instantiate(heartsParticles, gameObjectToDestroy.transform.position, Quaternion.identity);
        // The hearts are parented to the cat, so they are switched off along with it further down.
        hearts.transform.SetParent(gameObjectToDestroy.transform);

        yield return new WaitForSeconds(0.2f);

        // Found-layer children share names with hidden-layer children; every Transform with the
        // matching name is shown.
        foreach (Transform transform in catsFoundPrefabsTransforms) {
            if (gameObjectToDestroy.name == transform.name) {
                transform.gameObject.SetActive(true);
            }
        }

        yield return new WaitForSeconds(0.3f);

        gameObjectToDestroy.SetActive(false);
        catsFound.SetActive(true);
        catsCounter++;
        // The label shows how many of 50 cats are left, so after the 12th cat it reads 38.
        catsCounterText.text = (50 - catsCounter).ToString();
        FBPP.SetInt(nomeCenario + "CatsCounter", catsCounter);

        catsFoundAnim.SetTrigger("show");
        // FindGameObjectsWithTag returns only active objects, and this cat was just switched off,
        // so a count of zero means no hidden cat remains.
        if (GameObject.FindGameObjectsWithTag("Cat").Length == 0) {
            searchButton.SetActive(false);
            FBPP.SetBool("FoundAllCats" + nomeCenario, true);
        }

        // Runs after the all-found flag is saved, so this level's achievement is granted on the
        // same paint.
        SteamAchievments();

        // LevelComplete reads the flag set just above, so this branch runs on the paint that
        // empties the level; the check below covers keys "FoundAllCatsPaint0" to
        // "FoundAllCatsPaint9".
        if(LevelComplete() == true) {
            // With every painting complete, the Victory scene follows instead of level select.
            if (Enumerable.Range(0, 10).All(i => FBPP.GetBool("FoundAllCatsPaint" + i, false))) {
                StartCoroutine(CheckVictoryEnum());
            }
            else {
                StartCoroutine(cameraDrag.LevelCompleteEnum());
            }
        }
    }

    /// <summary>
    /// True once this level's FoundAllCats flag is saved; a level that was never finished reads as
    /// false through the default.
    /// </summary>
    public bool LevelComplete() {
        if(FBPP.GetBool("FoundAllCats" + nomeCenario, false) == true) {
            return true;
        }
        return false;
    }

    public void SearchCat() {
        // A hint is given only when none is recharging. The recharge state is written both to FBPP
        // and to the search button, with its timer set to 0.
        if(!hintRecharging) {
            AudioManager.instance.Dica.Play();
            FBPP.SetBool("HintRecharging" + nomeCenario, true);
            FBPP.SetFloat("HintCurrentTime" + nomeCenario, 0);
            hintRecharging = true;
            searchButtonBehaviour.Recharging = true;
            searchButtonBehaviour.CurrentTime = 0;

            // At least one active Cat must exist, because GetClosestCat returns null otherwise;
            // the search button is hidden once no cat remains.
            GameObject closestObject = GetClosestCat(Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue()));
            Vector3 position = closestObject.transform.position;
            Bounds bounds = Camera.main.GetComponent<CameraDrag>().CameraBounds;

            // Centres the camera on the cat, clamping x and y to the CameraDrag bounds and keeping
            // z, so near an edge the cat appears off-centre and the camera stays inside the
            // bounds.
            Camera.main.transform.position = new Vector3(Mathf.Clamp(position.x, bounds.min.x, bounds.max.x), Mathf.Clamp(position.y, bounds.min.y, bounds.max.y), Camera.main.transform.position.z);

            Bounds bounds2 = closestObject.GetComponent<SpriteRenderer>().bounds;
            Vector3 max = bounds2.max;

            // Measured after the camera move. If the cat's top edge is within 110 pixels of the
            // screen top, the sparks go 0.7 units under its bottom edge, flipped; for example,
            // cameraHeight 1080 with the top at y 1000 gives 80, so they go below.
            if (cameraHeight - Camera.main.WorldToScreenPoint(max).y < 110) {
                max = bounds2.min;
                Vector3 sparksPosition = new Vector3(position.x, max.y - 0.7f, max.z);
                GameObject sparks = Instantiate(sparksParticles, sparksPosition, Quaternion.identity);
                sparks.transform.SetParent(closestObject.transform);

                sparks.GetComponent<SpriteRenderer>().flipY = true;
            } else {
                // Otherwise the sparks go 0.7 units above the top edge, unflipped; in both cases
                // they are parented to the cat.
                max = bounds2.max;
                Vector3 sparksPosition = new Vector3(position.x, max.y + 0.7f, max.z);
                GameObject sparks = Instantiate(sparksParticles, sparksPosition, Quaternion.identity);
                sparks.transform.SetParent(closestObject.transform);
            }
        }
    }

    /// <summary>
    /// Scans the active Cat-tagged objects in order and keeps the smallest distance; ties keep the
    /// first one found, and null is returned when there are none. The Vector2 becomes a Vector3
    /// with z 0, so a cat's z adds to its distance.
    /// </summary>
    public GameObject GetClosestCat(Vector2 position) {
        GameObject[] catsCollection;
        catsCollection = GameObject.FindGameObjectsWithTag("Cat");
        
        GameObject tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = position;
        foreach (GameObject t in catsCollection)
        {
            float dist = Vector3.Distance(t.transform.position, currentPos);
            if (dist < minDist)
            {
                tMin = t;
                minDist = dist;
            }
        }
        return tMin;
    }

    /// <summary>
    /// Works out every achievement again from the saved all-found flags on each call, so a painting
    /// finished while SteamManager was not initialized is granted on a later call.
    /// </summary>
    public void SteamAchievments() {
        // Achievment 0
        if (SteamManager.Initialized) {
            // One achievement for each painting index from 0 to 9, set and stored when that
            // painting's flag is true.
            if (FBPP.GetBool("FoundAllCatsPaint0", false)) {
                SteamUserStats.SetAchievement("VINCENT_VAN_GATO");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint1", false)) {
                SteamUserStats.SetAchievement("LEONARDO_DA_VINKITTY");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint2", false)) {
                SteamUserStats.SetAchievement("TARSILA_DO_AMIAU");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint3", false)) {
                SteamUserStats.SetAchievement("SALVADOR_PAWLI");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint4", false)) {
                SteamUserStats.SetAchievement("PABLO_PICATSO");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint5", false)) {
                SteamUserStats.SetAchievement("GEORGES_SIAMAT");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint6", false)) {
                SteamUserStats.SetAchievement("GUSTAV_CLAWMT");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint7", false)) {
                SteamUserStats.SetAchievement("PURRERRE_AUGUSTE_RENOIR");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint8", false)) {
                SteamUserStats.SetAchievement("JOAN_MEOWRO");
                SteamUserStats.StoreStats();
            }
            if (FBPP.GetBool("FoundAllCatsPaint9", false)) {
                SteamUserStats.SetAchievement("CLAUDE_MEOWNET");
                SteamUserStats.StoreStats();
            }
            
            // Achievment 11
            if (FBPP.GetBool("FoundAllCatsPaint0", false) &&
                FBPP.GetBool("FoundAllCatsPaint1", false) &&
                FBPP.GetBool("FoundAllCatsPaint2", false) &&
                FBPP.GetBool("FoundAllCatsPaint3", false) &&
                FBPP.GetBool("FoundAllCatsPaint4", false) &&
                FBPP.GetBool("FoundAllCatsPaint5", false) &&
                FBPP.GetBool("FoundAllCatsPaint6", false) &&
                FBPP.GetBool("FoundAllCatsPaint7", false) &&
                FBPP.GetBool("FoundAllCatsPaint8", false) &&
                FBPP.GetBool("FoundAllCatsPaint9", false)) 
            {
                // Needs all ten painting flags, the same condition PaintCat checks before loading
                // the Victory scene.
                SteamUserStats.SetAchievement("MEOWSTERPIECE");
                SteamUserStats.StoreStats();
            }
            
            SteamUserStats.StoreStats();
        }

    }
}
