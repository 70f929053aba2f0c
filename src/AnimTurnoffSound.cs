using UnityEngine;

/// <summary>
/// Stops the AudioSource on the object named nameOfSource, on state enter or exit depending on
/// enter.
/// </summary>
public class AnimTurnoffSound : StateMachineBehaviour
{
	public bool enter;
	public string nameOfSource;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
			GameObject.Find(nameOfSource).GetComponent<AudioSource>().Stop();
	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enter)
			GameObject.Find(nameOfSource).GetComponent<AudioSource>().Stop();
	}
}
