/*
 * On click, disables the assigned slide component that AboutGame enables.
 */
using UnityEngine;

public class AboutGameBack : MonoBehaviour, IInteractive
{

	public slide S;

	public void Click()
	{
		S.enabled = false;
	}
}
