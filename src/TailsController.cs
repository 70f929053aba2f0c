/*
 * Toggles a setting stored as 1 or 0 under the Tails key, on by default, mirrors it on a
 * checkmark, and shows or hides a registered transform by moving it back to its recorded y or up
 * to y 1000.
 */
using UnityEngine;
using TMPro;

public class TailsController : MonoBehaviour, IInteractive
{
    private bool tik;
    public TikScr TikObj;
    private Transform TailsPos;
    private float StandartY;
    private void Start()
    {
        if (PlayerPrefs.HasKey("Tails"))
        {
            tik = PlayerPrefs.GetInt("Tails") == 1;
        }
        else
            tik = true;

        TikObj.SetSprite(tik);
    }
    public void Click()
    {
        tik = !tik;
        TikObj.SetSprite(tik);

        if (TailsPos != null)
        {
            TailsRepos();
        }

        if (tik)
            PlayerPrefs.SetInt("Tails", 1);
        else
            PlayerPrefs.SetInt("Tails", 0);
    }
    private void TailsRepos()
    {
        if (tik)
        {
            TailsPos.position = new Vector3(TailsPos.position.x, StandartY, TailsPos.position.z);
        }
        else
        {
            TailsPos.position = new Vector3(TailsPos.position.x, 1000, TailsPos.position.z);
        }
    }
    public void TailsRenew(Transform t)
    {
        TailsPos = t;
        // Records the current y as the shown height, so the transform must be registered while it
        // sits in its shown position.
        StandartY = TailsPos.position.y;
        TailsRepos();
    }
}
