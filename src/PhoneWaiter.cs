/*
 * Forty seconds after start, the phone animates and rings and this collider becomes clickable.
 * Clicking silences the phone, hides it and fires phone_talk on the main animator. WaitForAriving,
 * when run as a coroutine, waits 40 seconds, then hides the cursor, mutes the camera audio, stops
 * the clock ticking and moves the camera to NewPos. It then opens the door, plays its sound and
 * fires the arrival trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhoneWaiter : MonoBehaviour, IInteractive
{

	public GameObject phone;
	public AudioSource bell;

	Collider2D clickCollider;
	Animator phoneAnim;


	public Animator All;


	Transform CamPos;

	public Transform NewPos;

	public SpriteRenderer door;
	public AudioSource doorSound;

	// Use this for initialization
	void Start()
	{


		phoneAnim = phone.GetComponent<Animator>();
		clickCollider = GetComponent<Collider2D>();

		CamPos = Camera.main.transform;

		StartCoroutine(WaitForCall());

	}

	// Update is called once per frame
	void Update()
	{

	}

	IEnumerator WaitForCall()
	{
		yield return new WaitForSeconds(40f);
		phoneAnim.enabled = true;
		bell.Play();
		clickCollider.enabled = true;
	}

	public void Click()
	{
		// With the collider disabled, RayCast's point raycast no longer hits this object, so the
		// call cannot be answered twice.
		clickCollider.enabled = false;
		bell.Stop();
		phoneAnim.enabled = false;
		phone.GetComponent<SpriteRenderer>().enabled = false;
		All.SetTrigger("phone_talk");

	}

	public IEnumerator WaitForAriving()
	{

		yield return new WaitForSeconds(40f);
		RayCast R = CamPos.gameObject.GetComponent<RayCast>();
		R.SetCursor(false);
		CamPos.gameObject.GetComponent<AudioSource>().volume = 0;
		CamPos.gameObject.GetComponent<Clock_Sound>().Stop();
		CamPos.position = new Vector3(NewPos.position.x, NewPos.position.y, CamPos.position.z);
		//aniamtion of ariving
		yield return new WaitForSeconds(1);
		door.enabled = true;
		doorSound.Play();
		All.SetBool("doorOpen", true);
		yield return new WaitForSeconds(1.5f);
		All.SetTrigger("Semen_ariving");
		All.SetBool("dontReturnCursor", false);
		// Clears RayCast's date flag so the next Tab press jumps to the date menu instead of
		// returning to a stored position.
		R.DateOff();
	}
}
