using UnityEngine;

public class ListSpecial : MonoBehaviour, IInteractive
{
	public Animator AllAnim;
	public Collider2D ListA;
	public Collider2D ListB;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}


	public void Click()
	{
		// The bag trigger fires only when both lists are disabled; the sound plays either way.
		if (!ListA.enabled && !ListB.enabled)
			AllAnim.SetTrigger("bag");
		GetComponent<AudioSource>().Play();
	}
}
