/*
 * Drives a horizontal volume slider that writes the mixer's exposed Volume parameter and stores
 * the knob's x in PlayerPrefs. Start restores the saved position, or places the knob from the
 * mixer's current value, and leaves the component disabled either way. Click enables Update, which
 * makes the knob follow the mouse and blocks RayCast button switching until release or Cancel
 * commits through SetSound.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SoundSliderScr : MonoBehaviour, IInteractive
{
    public Transform Slider;
    public Transform leftborder;
    public Transform rightborder;
    public AudioMixer mixer;//ресурс смешивателя музыки
    private float lb;
    private float rb;
    private Vector3 SliderPos;
    private Camera Cam;
    private RayCast R;
    private const float powdegree = 2.5f;
    void Start()
    {
        SceneManager.sceneLoaded += OnSceneLoadedSlider;
        // The scene that holds this has already loaded, so the camera is taken now too.
        OnSceneLoadedSlider(SceneManager.GetActiveScene(), LoadSceneMode.Single);

        SliderPos = Slider.position;
        lb = leftborder.position.x;
        rb = rightborder.position.x;
        if (PlayerPrefs.HasKey("SliderPos"))
        {
            // A saved position is clamped to the current borders before it is applied.
            SliderPos.x = Mathf.Clamp(PlayerPrefs.GetFloat("SliderPos"), lb, rb);
            Slider.position = SliderPos;
            SetSound();
        }
        else
        {
            mixer.GetFloat("Volume", out var sound);
            // Inverse of SetSound's curve: 0 dB gives 0.8^2.5 ≈ 0.57, so the knob sits 57% of the
            // way from the left border.
            SliderPos.x = (Mathf.Pow((sound + 80) / 100, powdegree)) * (rb - lb) + lb;
            Slider.position = SliderPos;
            enabled = false;
        }
    }
    void OnSceneLoadedSlider(Scene scene, LoadSceneMode mode)
    {
        Cam = Camera.main;
        R = Cam.gameObject.GetComponent<RayCast>();
    }
    void Update()
    {
        SliderPos.x = Mathf.Clamp(Cam.ScreenToWorldPoint(Input.mousePosition).x, lb, rb);
        Slider.position = SliderPos;
        if (Input.GetButtonUp("Fire1") || Input.GetButtonDown("Cancel"))
        {
            R.ChangeActiveButton = true;
            SetSound();
        }
    }
    public void Click()
    {
        R.ChangeActiveButton = false;
        enabled = true;
    }

    private void SetSound()
    {
        enabled = false;

        // Maps the knob's share of the track to -80..20 dB through a 1/2.5 power: the left end
        // gives -80, the midpoint about -4.2, the right end 20.
        var sound = Mathf.Pow((SliderPos.x - lb) / (rb - lb), 1 / powdegree) * 100 - 80;
        mixer.SetFloat("Volume", sound);
        PlayerPrefs.SetFloat("SliderPos", SliderPos.x);
        PlayerPrefs.Save();
    }
}
