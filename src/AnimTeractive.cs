using UnityEngine;

public class AnimTeractive : MonoBehaviour, IInteractive
{

	public Animator Anim;

	public string AnimName;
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
		// RayCast calls Click on disabled components too, so this check is what makes disabling
		// work.
		if (enabled)
			Anim.SetTrigger(AnimName);
	}
}
