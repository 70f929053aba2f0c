/*
 * On click, quits the application through Application.Quit.
 */
using UnityEngine;

public class ExitScr : MonoBehaviour, IInteractive
{

	public void Click()
	{
		Application.Quit();
	}
}
