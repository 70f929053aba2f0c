using UnityEngine;

public class AnimTextOn : StateMachineBehaviour
{
	public string phrase;
	public string CharackterName;
	TextPrinter text;
	public bool enter;

	public bool flag;
	public bool StopSound;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
		{
			// The object is looked up by name on every call. CharackterName must match an active
			// object that carries a TextPrinter.
			text = GameObject.Find(CharackterName).GetComponent<TextPrinter>();
			text.PrintText(phrase, flag, StopSound);

		}

	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

		if (enter)
		{
			text = GameObject.Find(CharackterName).GetComponent<TextPrinter>();
			text.PrintText(phrase, flag, StopSound);

		}
	}

}
