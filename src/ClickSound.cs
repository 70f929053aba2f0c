using UnityEngine;

public class ClickSound : MonoBehaviour, IInteractive
{

	public AudioClip sound;

	AudioSource source;
	// Use this for initialization
	void Start()
	{
		source = GameObject.Find("sound").GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The sound source is shared, so this replaces and restarts its current clip.
	/// </summary>
	public void Click()
	{
		source.clip = sound;
		source.Play();
	}
}
