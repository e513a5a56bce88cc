/*
 * Scrolls a background layer against the camera and handles moving between levels in the gallery.
 * FixedUpdate offsets the layer by the camera's x times parallaxEffect. MoveLeft and MoveRight
 * pick the neighbouring level index with wrap-around and store it in FBPP. They then pan the
 * camera in 100 small steps, play footsteps and reload "LevelSelect", which reads the new idLevel
 * in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParallaxBackground : MonoBehaviour
{
    [SerializeField] private GameObject cam;
    [SerializeField] private float parallaxEffect;

    [SerializeField] private PaintingsInfo paintingsInfo;

    private float length, startpos;

    private int idLevel;
    private int maxId;
    /// <summary>
    /// Set on the first move and cleared only in Start, so further clicks are ignored until the
    /// scene reloads.
    /// </summary>
    private bool locked;
    /// <summary>
    /// The camera shift per step, chosen in Start from the aspect ratio.
    /// </summary>
    private float shiftValue;

    private Camera camera;

    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position.x;
        idLevel = FBPP.GetInt("idLevel");
        locked = false;

        camera = cam.GetComponent<Camera>();

        // A 21:9 screen (about 2.33) gets 0.5, a 16:9 screen (about 1.78) gets 0.378, and 16:10
        // (1.6) gets 0.36. Over 100 steps this pans 50, 37.8 or 36 units.
        if (camera.aspect > 2.0f)
        {
            shiftValue = 0.5f;
        }
        else if (camera.aspect <= 1.7f)
        {
            shiftValue = 0.36f;
        }
        else
        {
            shiftValue = 0.378f;
        }
    }

    private void FixedUpdate()
    {
        float distance = cam.transform.position.x;
        float movement = distance * parallaxEffect;
        // Only x follows the camera. For example, with parallaxEffect 0.5 and the camera at x 10,
        // the layer sits 5 units right of where it started.
        transform.position = new Vector3(startpos + movement, transform.position.y, transform.position.z);
    }

    public void MoveRight()
    {
        // Paintings.Length sets the level count: with 5 paintings maxId is 4, and moving right
        // from 4 wraps to 0.
        maxId = paintingsInfo.Paintings.Length - 1;

        if (!locked)
        {
            locked = true;
            // The scene name is recorded on LevelLoaderBehaviour before leaving.
            LevelLoaderBehaviour.lastSceneName = SceneManager.GetActiveScene().name;
            idLevel++;
            if (idLevel > maxId)
            {
                idLevel = 0;
            }

            // Saved before the pan starts, so the reloaded LevelSelect scene opens on the new
            // level.
            FBPP.SetInt("idLevel", idLevel);
            StartCoroutine(MoveRightEnum());
            StartCoroutine(PassosSound());
        }
        
    }

    public void MoveLeft()
    {
        maxId = paintingsInfo.Paintings.Length - 1;

        if (!locked)
        {
            locked = true;
            LevelLoaderBehaviour.lastSceneName = SceneManager.GetActiveScene().name;
            idLevel--;
            if (idLevel < 0)
            {
                idLevel = maxId;
            }
            FBPP.SetInt("idLevel", idLevel);
            StartCoroutine(MoveLeftEnum());
            StartCoroutine(PassosSound());
        }
    }

    IEnumerator MoveRightEnum()
    {
        for (int i = 0; i < 100; i++)
        {
            cam.transform.position = new Vector3(cam.transform.position.x + shiftValue, cam.transform.position.y,
                cam.transform.position.z);
            // Each step waits at least 0.01 s, so the 100-step pan takes about one second or
            // longer at low frame rates.
            yield return new WaitForSeconds(0.01f);
        }

        // Reloading the scene ends the pan and also resets locked through the new instance's
        // Start.
        SceneManager.LoadScene("LevelSelect");
    }

    IEnumerator MoveLeftEnum()
    {
        for (int i = 0; i < 100; i++)
        {
            cam.transform.position = new Vector3(cam.transform.position.x - shiftValue, cam.transform.position.y,
                cam.transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }

        SceneManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// Plays three footstep sounds half a second apart while the camera pans.
    /// </summary>
    IEnumerator PassosSound()
    {
        for (int i = 0; i < 3; i++)
        {
            AudioManager.instance.PlayRandomPasso();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
