/*
 * Scrolls ObjectToSlide in step with a vertical slider knob, moved either by dragging it or by the
 * mouse wheel. Calculations turns the content span and track height into a linear mapping, and
 * Osnovnoe applies it each frame while the component is enabled. Click starts a drag and blocks
 * RayCast button switching until Fire1 is released or Cancel is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class slide : MonoBehaviour, IInteractive
{
    private Vector2 MousePos;
    public Transform Slider;
    public Transform LastStringStart;
    public Transform LastStringEnd;
    public Transform UpperBorder;
    public Transform BottomBorder;
    public float WheelSpeed;

    public bool downbutton;
    private float move_len;
    private Vector3 SliderPos;
    public float coeficient;
    private float bottomY;
    public Transform ObjectToSlide;
    private float Raznost;
    private Camera Cam;
    private RayCast R;
    void Start()
    {
        SceneManager.sceneLoaded += OnSceneLoadedSlider;
        OnSceneLoadedSlider(SceneManager.GetActiveScene(), LoadSceneMode.Single);

        downbutton = false;
        SliderPos = Slider.position;
        // Geometry is read once here; call Calculations again if the content moves or changes
        // size.
        Calculations();
        enabled = false;
    }

    void Update()
    {
        Osnovnoe();
    }
    void Osnovnoe()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            enabled = false;
        }
        // A zero coeficient, when both string markers share a y, leaves knob and content
        // untouched.
        if (coeficient != 0)
        {
            if (downbutton)
            {
                SliderPos.y = Mathf.Clamp(Cam.ScreenToWorldPoint(Input.mousePosition).y, BottomBorder.position.y, UpperBorder.position.y);
                if (Input.GetButtonUp("Fire1") || Input.GetButtonDown("Cancel"))
                {
                    R.ChangeActiveButton = true;
                    downbutton = false;
                }
            }
            else
            {
                SliderPos.y = Mathf.Clamp(SliderPos.y + move_len * Input.GetAxis("Mouse ScrollWheel"), BottomBorder.position.y, UpperBorder.position.y);
            }
            Slider.position = SliderPos;
            // With the knob at UpperBorder the content returns to its y from when Calculations
            // ran; at BottomBorder it is shifted by LastStringEnd.y minus LastStringStart.y,
            // linearly in between.
            ObjectToSlide.position = new Vector3(ObjectToSlide.position.x, Raznost + bottomY - ((SliderPos.y - BottomBorder.position.y) * coeficient), ObjectToSlide.position.z);
        }
    }
    public void Calculations()
    {
        // Knob travel per wheel unit is WheelSpeed divided by the content span, so a larger span
        // scrolls the knob in smaller steps.
        move_len = WheelSpeed / (LastStringEnd.position.y - LastStringStart.position.y);
        bottomY = LastStringEnd.position.y;
        Raznost = ObjectToSlide.position.y - LastStringStart.position.y;
        coeficient = (bottomY - LastStringStart.position.y) / (UpperBorder.position.y - BottomBorder.position.y);
    }
    public void Reset()
    {
        // Puts the knob at the top and applies it at once, even while the component is disabled.
        SliderPos.y = UpperBorder.position.y;
        Slider.position = SliderPos;
        Osnovnoe();
    }
    public void Click()
    {
        R.ChangeActiveButton = false;
        downbutton = true;
    }
    /// <summary>
    /// Cam and R come only from this handler, called at Start and on every scene load.
    /// </summary>
    void OnSceneLoadedSlider(Scene scene, LoadSceneMode mode)
    {
        Cam = Camera.main;
        R = Cam.gameObject.GetComponent<RayCast>();
    }
}
