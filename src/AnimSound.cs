using UnityEngine;

public class AnimSound : StateMachineBehaviour
{
	public bool enter;
	public AudioClip sound;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
		{
			// The source is looked up by name on every call. Its clip is replaced and restarted,
			// cutting off any sound already playing.
			AudioSource source = GameObject.Find("sound").GetComponent<AudioSource>();
			source.clip = sound;
			source.Play();
		}

	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enter)
		{
			AudioSource source = GameObject.Find("sound").GetComponent<AudioSource>();
			source.clip = sound;
			source.Play();
		}
	}

}
