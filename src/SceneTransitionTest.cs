using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionTest : MonoBehaviour
{
    [SerializeField] private Animator anim;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TransitionTest()
    {
        StartCoroutine(TransitionEnum());
    }

    /// <summary>
    /// Plays the "start" transition, then after one second loads LevelSelect.
    /// </summary>
    public IEnumerator TransitionEnum()
    {
        anim.SetTrigger("start");
        yield return new WaitForSeconds(1.0f);
        
        SceneManager.LoadScene("LevelSelect");
    }
}
