using UnityEngine;

public class ClickSound : MonoBehaviour, IInteractive
{

	public AudioClip sound;

	AudioSource m;
	// Use this for initialization
	void Start()
	{
		m = GameObject.Find("sound").GetComponent<AudioSource>();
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
		m.clip = sound;
		m.Play();
	}
}
