/*
 * On click, sets the source's mute flag to the configured MuteState.
 */
using UnityEngine;

public class MuteUnmuteSound : MonoBehaviour, IInteractive
{

	public bool MuteState;
	public AudioSource Source;

	public void Click()
	{
		Source.mute = MuteState;
	}
}
