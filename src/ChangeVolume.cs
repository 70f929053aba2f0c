using UnityEngine;

public class ChangeVolume : MonoBehaviour, IInteractive
{

	public AudioSource aud;

	public float volum;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Sets an absolute volume, so repeated clicks change nothing.
	/// </summary>
	public void Click()
	{
		aud.volume = volum;

	}
}
