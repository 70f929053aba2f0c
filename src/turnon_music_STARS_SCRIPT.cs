/*
 * When its state is entered, fires turnon on the Animator at /All/Main Camera/music.
 */
using UnityEngine;

public class turnon_music_STARS_SCRIPT : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.Find("/All/Main Camera/music").GetComponent<Animator>().SetTrigger("turnon");
    }
}
