using UnityEngine;

public class BlackStarterScreen : StateMachineBehaviour
{

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The cursor is re-enabled only when no Intro object is present.
		if (GameObject.Find("Intro") == null)
		{
			Camera.main.GetComponent<RayCast>().SetCursor(true);
		}
	}

}
