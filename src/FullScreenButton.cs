/*
 * Toggles fullscreen on click, starting from the current screen state and mirroring it on the tick
 * sprite.
 */
using UnityEngine;

public class FullScreenButton : MonoBehaviour, IInteractive
{

	bool tik;

	public TikScr TikObj;

	private void Start()
	{
		tik = Screen.fullScreen;
		TikObj.SetSprite(tik);
	}

	public void Click()
	{
		tik = !tik;
		TikObj.SetSprite(tik);

		Screen.fullScreen = tik;
	}
}
