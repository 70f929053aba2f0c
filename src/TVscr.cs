/*
 * Switches a TV between its show audio and a noise overlay by trading volumes, with the show's
 * Start volume as the level for either; only TurnOnTv starts playback.
 */
using UnityEngine;

public class TVscr : MonoBehaviour{

	public AudioSource shum;
	public SpriteRenderer ShumSpr;
	public AudioSource show;
	public Animator Pomehi;

	private float volum;
	void Start ()
	{

		volum = show.volume;

	}

	void Update ()
	{
		
	}
	
	public void TurnOnTv()
	{
		show.Play();
	}
	public void Shum()
	{
		ShumSpr.enabled = true;
		show.volume = 0;
		shum.volume = volum;
		Pomehi.SetTrigger("boom");
	}

	public void Show()
	{
		ShumSpr.enabled = false;
		shum.volume = 0;
		show.volume = volum;
	}

	public void Electro()
	{
		shum.volume = 0;
		show.volume = 0;
	}
}
