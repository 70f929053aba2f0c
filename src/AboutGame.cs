/*
 * On click, resets the assigned slide component and then enables it.
 */
using UnityEngine;

public class AboutGame : MonoBehaviour, IInteractive
{

	public slide S;

	public void Click()
	{
		S.Reset();
		S.enabled = true;
	}
}
