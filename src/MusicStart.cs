using UnityEngine;

public class MusicStart : MonoBehaviour, IInteractive
{
	public AudioSource aud;
	public AudioClip musick;

	bool k;
	// Use this for initialization
	void Start()
	{
		k = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Click()
	{
		// Only the first click plays the music; later clicks do nothing.
		if (k)
		{
			if(musick!=null)
				aud.clip = musick;
			aud.Play();
			k = false;
		}
	}
}
