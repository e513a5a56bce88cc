/*
 * Swaps the hardware cursor between an open and a closed texture. It shows closed while the left
 * or right button is down and open once both are up, with hotspot (15, 10) for both textures.
 */
using UnityEngine;

public class MouseBehaviour : MonoBehaviour
{
    [SerializeField] private Texture2D mouseOpen;
    [SerializeField] private Texture2D mouseClose;

    private void Start()
    {
        Cursor.SetCursor(mouseOpen, new Vector2(15, 10), CursorMode.Auto);
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            Cursor.SetCursor(mouseClose, new Vector2(15, 10), CursorMode.Auto);
        }
        // Reopens only when neither button is still held, so releasing one of two held buttons
        // keeps the cursor closed.
        if ((Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)) && !Input.GetMouseButton(0) && !Input.GetMouseButton(1))
        {
            Cursor.SetCursor(mouseOpen, new Vector2(15, 10), CursorMode.Auto);
        }
    }

}
