using UnityEngine;

public class EventSound : MonoBehaviour {
	AudioSource m;
	// Use this for initialization
	void Start () {
		m = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A null clip keeps and replays the current clip.
	/// </summary>
	public void PlaySound(AudioClip sound){
		if(sound!=null)
			m.clip = sound;
		m.Play();
	}
}
