using UnityEngine;

public class AnimReplaceCam : StateMachineBehaviour
{
	/// <summary>
	/// Only x and y are taken from newCamPos; the camera's current z is kept so its depth never
	/// changes.
	/// </summary>
	public Vector2 newCamPos;
	public bool enter;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
		{
			var cam = Camera.main;
			cam.transform.position = new Vector3(newCamPos.x, newCamPos.y, cam.transform.position.z);
		}
	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enter)
		{
			var cam = Camera.main;
			cam.transform.position = new Vector3(newCamPos.x, newCamPos.y, cam.transform.position.z);
		}
	}

}
