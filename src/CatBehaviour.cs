using UnityEngine;

public class CatBehaviour : MonoBehaviour
{
    bool painted;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseDown()
    {
        // painted makes each cat count once, and clicks while paused are ignored.
        if (!painted && !GameManager.instance.Paused)
        {
            painted = true;
            // Achievements are checked before the paint coroutine starts.
            GameManager.instance.SteamAchievments();
            StartCoroutine(GameManager.instance.PaintCat(gameObject));

        }
    }
}
