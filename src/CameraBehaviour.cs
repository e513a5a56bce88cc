using UnityEngine;

/// <summary>
/// Only triggers the camera shake animation.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
    [SerializeField] Animator anim;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Shake()
    {
        anim.SetTrigger("shake");
    }
}
