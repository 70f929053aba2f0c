using UnityEngine;

/// <summary>
/// Sets the RayCast cursor flag on state enter when enter is true, otherwise on state exit.
/// </summary>
public class AnimCursor : StateMachineBehaviour
{
	public bool enter;
	public bool cursorSet;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
			Camera.main.GetComponent<RayCast>().SetCursor(cursorSet);

	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enter)
			Camera.main.GetComponent<RayCast>().SetCursor(cursorSet);
	}

}
