/*
 * Keeps one audio manager alive across scene loads and plays music and sound effects through its
 * serialized sources. Awake keeps the first instance as the static instance and destroys later
 * copies, and Start clears two saved one-time flags and starts the music. Each random-play method
 * picks a clip from its array and assigns it to the matching source before playing. A call
 * therefore replaces whatever clip that source held before. Other scripts reach the sources
 * through the properties and call these methods through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;


    public Slider sliderFx;
    public Slider sliderMusic;

    [Header("Configuration")]
    [SerializeField] AudioSource music;

    [SerializeField] AudioSource cliqueUI;
    [SerializeField] AudioSource dica;
    [SerializeField] AudioSource selecaoNivel;
    [SerializeField] AudioSource miado;
    [SerializeField] AudioSource sibilo;
    [SerializeField] AudioSource pincel;
    [SerializeField] AudioSource passo;
    [SerializeField] AudioSource faseCompleta;

    [SerializeField] AudioClip[] musicasClips;
    [SerializeField] AudioClip[] miadosClips;
    [SerializeField] AudioClip[] sibilosClips;
    [SerializeField] AudioClip[] pincelClips;
    [SerializeField] AudioClip[] passosClips;
    [SerializeField] AudioClip[] clicksClips;

    public AudioSource CliqueUI { get => cliqueUI; set => cliqueUI = value; }
    public AudioSource Dica { get => dica; set => dica = value; }
    public AudioSource SelecaoNivel { get => selecaoNivel; set => selecaoNivel = value; }
    public AudioSource Miado { get => miado; set => miado = value; }
    public AudioSource Sibilo { get => sibilo; set => sibilo = value; }
    public AudioClip[] MiadosClips { get => miadosClips; set => miadosClips = value; }
    public AudioClip[] SibilosClips { get => sibilosClips; set => sibilosClips = value; }


    [Header("Links")]
    [SerializeField] Animator anim;

    public Animator Anim { get => anim; set => anim = value; }
    public AudioSource Music { get => music; set => music = value; }
    public AudioSource FaseCompleta { get => faseCompleta; set => faseCompleta = value; }

    private void Awake()
    {

        if (instance == null)
        {
            instance = this;
            // Passing the component keeps its whole GameObject alive through scene changes, so the
            // music source and the static reference survive.
            DontDestroyOnLoad(instance);
        }
        else if (instance != this)
        {
            // A later copy, such as one in a scene that is loaded again, removes its own
            // GameObject so only one manager plays.
            Destroy(gameObject);
        }

    }
    void Start()
    {
        // Clears both flags every time this Start runs. FinalMessageManager reads the first flag
        // to decide whether its panel may open.
        FBPP.SetBool("ShowedFinalMessageOnce", false);
        FBPP.SetBool("SortedVisitorsOnce", false);

        music.Play();
    }

    public void PlaySfx(AudioSource sound)
    {
        // The float Random.Range includes both ends, so pitch lands in 0.9 to 1.3. The pitch stays
        // on the source, so later plays of the same source that skip this method keep it.
        sound.pitch = Random.Range(0.9f, 1.3f);
        sound.Play();
    }
    public void PlayRandomMiado()
    {
        // The int Random.Range excludes its upper end: with 3 clips the index is 0, 1 or 2. An
        // empty array gives index 0, which is out of range.
        miado.clip = miadosClips[Random.Range(0, miadosClips.Length)];
        miado.Play();
    }
    public void PlayRandomSibilo()
    {
        sibilo.clip = sibilosClips[Random.Range(0, sibilosClips.Length)];
        sibilo.Play();
    }

    public void PlayRandomPincel()
    {
        pincel.clip = pincelClips[Random.Range(0, pincelClips.Length)];
        pincel.Play();
    }
    public void PlayRandomPasso()
    {
        passo.clip = passosClips[Random.Range(0, passosClips.Length)];
        passo.Play();
    }
    public void PlayRandomClick()
    {
        cliqueUI.clip = clicksClips[Random.Range(0, clicksClips.Length)];
        cliqueUI.Play();
    }

    public void PlayMusic(int idMusic)
    {
        // idMusic must be a valid index into musicasClips.
        music.clip = musicasClips[idMusic];

        music.Play();
    }

    public void SetMusicsVolumes(float volMusic)
    {
        // Only the music source changes. Effect sources keep their own volumes.
        music.volume = volMusic;
    }
}
