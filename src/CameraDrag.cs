/*
 * Moves and zooms the orthographic main camera inside a rectangle built from Globals.worldBounds,
 * shrunk by the view's half size. While the game is not paused, LateUpdate recomputes that
 * rectangle and applies scroll-wheel zoom. It then applies either edge scrolling, when the saved
 * edgeScrolling option is on, or mouse dragging, whose state OnDrag sets from the Input System.
 * The fields origin, difference and targetPosition are scratch state shared by these paths, and
 * GetCameraBounds clamps targetPosition into cameraBounds. LevelCompleteEnum pauses the game,
 * zooms out while the completion sound plays, then loads LevelSelect.
 */
using System.Collections;
using UnityEngine;

public class CameraDrag : MonoBehaviour
{

    /// <summary>
    /// World point under the cursor when the drag began. Dragging moves the camera so this point
    /// stays under the cursor.
    /// </summary>
    Vector3 origin;
    Vector3 difference;
    Camera mainCamera;
    bool isDragging;
    Bounds cameraBounds;
    Vector3 targetPosition;
    float minZoom;
    float maxZoom;
    /// <summary>
    /// Edge scrolling speed in world units per second, and edgeSize is the band width in pixels
    /// from each screen border.
    /// </summary>
    float edgeMoveAmount = 5f;
    float edgeSize = 30f;

    public Bounds CameraBounds { get => cameraBounds; set => cameraBounds = value; }
    void Awake()
    {
        mainCamera = Camera.main;
    }
    void Start()
    {
        // Views wider than 2:1 start at size 8 and cannot zoom out past 8, while others can reach
        // 10.5. minZoom is the largest size, the farthest zoom-out, and maxZoom the smallest.
        if (mainCamera.aspect > 2)
        {
            mainCamera.orthographicSize = 8.0f;
            minZoom = 8.0f;
            maxZoom = 4.0f;
        }
        else
        {
            minZoom = 10.5f;
            maxZoom = 4.0f;
        }
        SetCameraBounds();
    }

    public void SetCameraBounds()
    {
        // orthographicSize is half the view height in world units, and half the width is that
        // times aspect. Size 5 at 16:9 gives a half width of about 8.89.
        float camHeight = mainCamera.orthographicSize;
        float camWidth = camHeight * mainCamera.aspect;

        float minX = Globals.worldBounds.min.x + camWidth;
        // The upper limits use extents, the half size, so they match the world's edge when the
        // world is centred on the origin.
        float maxX = Globals.worldBounds.extents.x - camWidth;
        float minY = Globals.worldBounds.min.y + camHeight;
        float maxY = Globals.worldBounds.extents.y - camHeight;

        cameraBounds = new Bounds();

        cameraBounds.SetMinMax(new Vector3(minX, minY, 0), new Vector3(maxX, maxY, 0));
    }


    public void OnDrag(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
    {
        if (ctx.started)
        {
            origin = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue());

        }
        // True in the started and performed phases and false once the action is canceled, which
        // stops the drag.
        isDragging = ctx.started || ctx.performed;
    }
    void LateUpdate()
    {
        if (!GameManager.instance.Paused)
        {
            // Recomputed every frame because the camera size, and so the allowed rectangle,
            // changes with zoom.
            SetCameraBounds();
            //ZOOM
            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                // A positive scroll value lowers the size and zooms in. A scroll of 0.1 takes 0.5
                // off the size, clamped between 4 and minZoom.
                mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize - Input.GetAxis("Mouse ScrollWheel") * 5, maxZoom, minZoom);
                origin = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue());
                // origin and this read the same cursor point P, so origin minus difference is P
                // minus (P minus camera), which is the camera position. The zoom step therefore
                // only re-clamps the current position into the new bounds.
                difference = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue()) - transform.position;
                targetPosition = origin - difference;
                SetCameraBounds();
                targetPosition = GetCameraBounds();
                transform.position = targetPosition;
            }


            //EDGE SCROLLING
            if (FBPP.GetBool("edgeScrolling") == true)
            {
                // Starts from the current position so no border means no move. Each later true
                // check overwrites the earlier one, so in a top-right corner only the vertical
                // move applies.
                targetPosition = transform.position;
                if (Input.mousePosition.x > Screen.width - edgeSize)
                {
                    // At 60 frames per second this moves about 0.083 units per frame, clamped into
                    // the bounds.
                    targetPosition = new Vector3(Mathf.Clamp(transform.position.x + edgeMoveAmount * Time.deltaTime, cameraBounds.min.x, cameraBounds.max.x), Mathf.Clamp(transform.position.y, cameraBounds.min.y, cameraBounds.max.y), transform.position.z);
                }
                if (Input.mousePosition.x < edgeSize)
                {
                    targetPosition = new Vector3(Mathf.Clamp(transform.position.x - edgeMoveAmount * Time.deltaTime, cameraBounds.min.x, cameraBounds.max.x), Mathf.Clamp(transform.position.y, cameraBounds.min.y, cameraBounds.max.y), transform.position.z);
                }
                if (Input.mousePosition.y > Screen.height - edgeSize)
                {
                    targetPosition = new Vector3(Mathf.Clamp(transform.position.x, cameraBounds.min.x, cameraBounds.max.x), Mathf.Clamp(transform.position.y + edgeMoveAmount * Time.deltaTime, cameraBounds.min.y, cameraBounds.max.y), transform.position.z);
                }
                if (Input.mousePosition.y < edgeSize)
                {
                    targetPosition = new Vector3(Mathf.Clamp(transform.position.x, cameraBounds.min.x, cameraBounds.max.x), Mathf.Clamp(transform.position.y - edgeMoveAmount * Time.deltaTime, cameraBounds.min.y, cameraBounds.max.y), transform.position.z);
                }
                transform.position = targetPosition;

            }
            else if (isDragging)
            {
                // Places origin back under the cursor. If origin x is 2 and the cursor is now at
                // world x 3 with the camera at 0, the target x is -1 and the point at 2 again sits
                // under the cursor.
                difference = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue()) - transform.position;
                targetPosition = origin - difference;

                targetPosition = GetCameraBounds();
                transform.position = targetPosition;
            }
        }

    }

    /// <summary>
    /// Returns targetPosition clamped into cameraBounds, keeping its z.
    /// </summary>
    public Vector3 GetCameraBounds()
    {
        float targetX = Mathf.Clamp(targetPosition.x, cameraBounds.min.x, cameraBounds.max.x);
        float targetY = Mathf.Clamp(targetPosition.y, cameraBounds.min.y, cameraBounds.max.y);
        return new Vector3(targetX, targetY, targetPosition.z);
    }

    public IEnumerator LevelCompleteEnum()
    {
        // Music stays paused while the completion sound plays and resumes after the scene change
        // starts.
        AudioManager.instance.Music.Pause();
        AudioManager.instance.FaseCompleta.Play();

        float musicDuration = AudioManager.instance.FaseCompleta.clip.length;
        float contDuration = 0;
        GameManager.instance.Paused = true;
        // Keeps going until the camera is fully zoomed out and the sound's length has passed. Size
        // grows by 0.01 per pass, so going from 4 to 10.5 takes 650 passes.
        while (Camera.main.orthographicSize < minZoom || contDuration < musicDuration)
        {
            Camera.main.orthographicSize += (0.01f);
            contDuration += Time.deltaTime;

            if (Camera.main.orthographicSize > minZoom)
            {
                Camera.main.orthographicSize = minZoom;
            }
            // As in zooming, this keeps the position unchanged and only re-clamps it to the bounds
            // that the growing size shrinks.
            origin = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue());
            difference = mainCamera.ScreenToWorldPoint(UnityEngine.InputSystem.Mouse.current.position.ReadValue()) - transform.position;
            targetPosition = origin - difference;

            SetCameraBounds();
            targetPosition = GetCameraBounds();
            transform.position = targetPosition;
            yield return new WaitForSeconds(0.005f);
        }
        // Unpaused before the scene load begins.
        GameManager.instance.Paused = false;

        StartCoroutine(GameManager.instance.LevelLoader.GotoSceneEnum("LevelSelect", false));
        yield return new WaitForSeconds(1f);
        AudioManager.instance.Music.Play();

    }

}
