using UnityEngine;

public class AnimatorStart : MonoBehaviour
{

	// Use this for initialization

	void Start()
	{
		// The Animator can stay disabled in the scene until this Start runs.
		GetComponent<Animator>().enabled = true;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
