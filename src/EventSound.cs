using UnityEngine;

public class EventSound : MonoBehaviour {
	AudioSource source;
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A null clip keeps and replays the current clip.
	/// </summary>
	public void PlaySound(AudioClip sound){
		if(sound!=null)
			source.clip = sound;
		source.Play();
	}
}
