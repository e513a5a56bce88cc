using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenLevel : MonoBehaviour
{

    [SerializeField] private LevelLoaderBehaviour levelLoaderBehaviour;
    [SerializeField] private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Plays the "start" transition and waits two seconds before loading the Gameplay scene.
    /// </summary>
    public IEnumerator GotoGameplayEnum(int idCenario)
    {
        animator.SetTrigger("start");
        yield return new WaitForSeconds(2.0f);
        FBPP.GetInt("idCenario", idCenario);
        levelLoaderBehaviour.GotoScene("Gameplay");
    }

    /// <summary>
    /// Starts the coroutine, which loads the Gameplay scene after its wait.
    /// </summary>
    public void GotoGameplay(int idCenario)
    {
        StartCoroutine(GotoGameplayEnum(idCenario));
    }
}
