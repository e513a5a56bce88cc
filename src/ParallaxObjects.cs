/*
 * Scrolls an object horizontally in proportion to the camera's x each physics step, in the same
 * way as ParallaxBackground. MoveRight pans the camera itself to the right in ten timed steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParallaxObjects : MonoBehaviour
{
    [SerializeField] private GameObject cam;
    [SerializeField] private float parallaxEffect;
    [SerializeField] private int idObject;
    [SerializeField] private LevelSelectManager levelSelectManager;
    
    private float length, startpos;
    
    // Start is called before the first frame update
    void Start()
    {
        startpos = transform.position.x;
    }

    private void FixedUpdate()
    {
        float distance = cam.transform.position.x;
        float movement = distance * parallaxEffect;
        // Position is startpos plus camera x times parallaxEffect, so a factor of 0 keeps the
        // object fixed in the world.
        transform.position = new Vector3(startpos + movement, transform.position.y, transform.position.z);
    }

    public void MoveRight()
    {
        StartCoroutine(MoveRightEnum());
    }

    IEnumerator MoveRightEnum()
    {
        for (int i = 0; i < 10; i++)
        {
            // Ten steps of 3.78 give 37.8 units, the same total as ParallaxBackground's 16:9 pan,
            // spread over about one second.
            cam.transform.position = new Vector3(cam.transform.position.x + 3.78f, cam.transform.position.y, cam.transform.position.z);
            yield return new WaitForSeconds(0.1f);
        }
    }
    
}
