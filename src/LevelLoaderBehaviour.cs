/*
 * Plays a transition animation before each scene load and records the scene being left in the
 * static lastSceneName. Leaving Gameplay saves the search button's recharge flag and timer under
 * the current level's keys, so they carry over to the next visit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoaderBehaviour : MonoBehaviour {
    public static string lastSceneName;
    [SerializeField] private Animator anim;

    // Start is called before the first frame update
    void Start() {
        // The end trigger fires only when LevelSelect is reached from Title.
        if (lastSceneName == "Title") {
            if (SceneManager.GetActiveScene().name == "LevelSelect") {
                anim.SetTrigger("end");
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }

    IEnumerator FadeInMusic() {
        float volumeMusic = FBPP.GetFloat("VolumeMusic", 0f);
        for (float volume = 0f; volume <= volumeMusic; volume += 0.1f) {
            yield return new WaitForSeconds(0.1f);
            AudioManager.instance.Music.volume = volume;
        }
        AudioManager.instance.Music.volume = volumeMusic;
    }

    IEnumerator FadeOutMusic() {
        float actualVolumeMusic = AudioManager.instance.Music.volume;
        for (float volume = actualVolumeMusic; volume >= 0; volume -= 0.1f) {
            yield return new WaitForSeconds(0.1f);
            AudioManager.instance.Music.volume = volume;
        }
        AudioManager.instance.Music.volume = 0;
    }

    /// <summary>
    /// Records the current scene before the transition starts; calling GotoSceneEnum directly
    /// leaves lastSceneName unchanged.
    /// </summary>
    public void GotoScene(string sceneName) {
        lastSceneName = SceneManager.GetActiveScene().name;
        StartCoroutine(GotoSceneEnum(sceneName));
    }

    public IEnumerator GotoSceneEnum(string sceneName, bool playClick = true) {
        if(SceneManager.GetActiveScene().name == "Gameplay") {
            FBPP.SetBool("HintRecharging" + GameManager.instance.NomeCenario, GameManager.instance.SearchButtonBehaviour.Recharging);
            FBPP.SetFloat("HintCurrentTime" + GameManager.instance.NomeCenario, GameManager.instance.SearchButtonBehaviour.CurrentTime);
        }
        if (playClick == true) {
            AudioManager.instance.PlaySfx(AudioManager.instance.CliqueUI);
        }
        anim.SetTrigger("start");
        // The 1.5 second wait lets the start animation play before the scene loads.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(sceneName);
    }

    public void QuitGame() {
        // Clears this flag before the application quits.
        FBPP.SetBool("ShowedFinalMessageOnce", false);
        AudioManager.instance.PlayRandomClick();
        Application.Quit();
    }
}
