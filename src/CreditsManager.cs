/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour
{



    void Start()
    {

    }

    void Update()
    {

    }
}
