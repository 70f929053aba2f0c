using UnityEngine;

public class MusicStart : MonoBehaviour, IInteractive
{
	public AudioSource aud;
	public AudioClip musick;

	bool firstClick;
	// Use this for initialization
	void Start()
	{
		firstClick = true;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Click()
	{
		// Only the first click plays the music; later clicks do nothing.
		if (firstClick)
		{
			if(musick!=null)
				aud.clip = musick;
			aud.Play();
			firstClick = false;
		}
	}
}
