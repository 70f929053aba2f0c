using UnityEngine;

/// <summary>
/// Plays the music source from timeStart at volume 0.578, or pauses it when Active is false. The
/// enter flag picks state enter or exit.
/// </summary>
public class AnimMusic : StateMachineBehaviour
{
	public bool enter;
	public bool Active;
	public float timeStart;
	public AudioClip music;

	//OnStateExit is called before OnStateExit is called on any state inside this state machine
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!enter)
		{
			AudioSource source = GameObject.Find("/All/Main Camera/music").GetComponent<AudioSource>();
			if (Active)
			{
				// A null clip keeps the clip the source already has, so playback restarts it at
				// timeStart.
				if (music != null)
				{
					source.clip = music;
				}
				source.time = timeStart;
				source.Play();
				source.volume = 0.578f;
			}
			else
				source.Pause();
		}
	}

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (enter)
		{
			AudioSource source = GameObject.Find("/All/Main Camera/music").GetComponent<AudioSource>();
			if (Active)
			{
				if (music != null)
				{
					source.clip = music;
				}
				source.time = timeStart;
				source.Play();
				source.volume = 0.578f;
			}
			else
				source.Pause();
		}
	}

}
