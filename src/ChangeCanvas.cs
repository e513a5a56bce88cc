/*
 * Reloads the active scene whenever the screen size differs from the size recorded at Start. Every
 * frame it enables exactly one of three canvases by camera aspect: above 2 picks the wide canvas,
 * 1.7 or below picks canvas1910, and anything between picks the default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeCanvas : MonoBehaviour
{
    [SerializeField] Camera cam;
    [SerializeField] GameObject canvasDefault;
    [SerializeField] GameObject canvasWide;
    [SerializeField] GameObject canvas1910;
    Vector2 screenResolution;
    void Start()
    {
        screenResolution = new Vector2(Screen.width, Screen.height);
    }

    void Update()
    {

        if (screenResolution.x != Screen.width || screenResolution.y != Screen.height)
        {
            // Reloading runs Start again, which records the new size so the reload happens once
            // per change.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        }
        if (cam.aspect > 2)
        {
            canvasWide.SetActive(true);
            canvasDefault.SetActive(false);
            canvas1910.SetActive(false);
        }
        else if (cam.aspect <= 1.7f)
        {
            canvasWide.SetActive(false);
            canvasDefault.SetActive(false);
            canvas1910.SetActive(true);
        }
        else
        {
            canvasWide.SetActive(false);
            canvasDefault.SetActive(true);
            canvas1910.SetActive(false);
        }
    }
}
