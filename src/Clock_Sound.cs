using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clock_Sound : MonoBehaviour
{

	private AudioSource audio;
	private float StartTime = 2;
	private float EndTime = 2.95f;
	private float time;
	private float AnimTime = 23.42f;
	public bool FromStart;
	bool ticking;
	// Use this for initialization
	public void Start()
	{
		ticking = true;
		audio = GetComponent<AudioSource>();
		if (FromStart)
		{
			StartCoroutine(FrSt());
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Plays every EndTime seconds until Stop clears ticking. The loop ends only after the wait
	/// in progress.
	/// </summary>
	IEnumerator FrSt()
	{
		while (ticking)
		{
			yield return new WaitForSeconds(EndTime);
			audio.Play();
		}
	}

	public void Stop()
	{
		ticking = false;
	}

	/// <summary>
	/// Each interval grows by time_plus of itself, capped at EndTime. Example: time_plus ≈ 0.0406,
	/// so intervals go 2, ≈2.081, and so on up to 2.95.
	/// </summary>
	public IEnumerator StartChange()
	{
		time = StartTime;
		float time_plus = (EndTime - StartTime) / AnimTime;
		while (true)
		{
			audio.Play();
			yield return new WaitForSeconds(time);
			time = Mathf.Min(time + time_plus * time, EndTime);
		}
	}
}
