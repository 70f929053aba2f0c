/*
 * Sets a fixed screen resolution when clicked, keeping the current fullscreen state, writes the
 * "WxH" label into two other texts and asks CameraSizer to refit the camera.
 */
using UnityEngine;
using TMPro;

public class ResButtonScr : MonoBehaviour, IInteractive
{
    public int Res_width;
    public int Res_height;
    public TextMeshPro MyText;
    public TextMeshPro TextToChange1;
    public TextMeshPro TextToChange2;
    public CameraSizer CamSize;
    void Start()
    {
        // MyText is optional; the texts and sizer used by Click are not checked.
        if (MyText != null)
        {
            MyText.text = Res_width.ToString() + "x" + Res_height.ToString();
        }
    }
    public void Click()
    {
        Screen.SetResolution(Res_width, Res_height, Screen.fullScreen);
        TextToChange1.text = Res_width.ToString() + "x" + Res_height.ToString();
        TextToChange2.text = Res_width.ToString() + "x" + Res_height.ToString();
        CamSize.ReSizeCamera();
    }
}
