/*
 * When its animator state is entered, fires SetAllBack on the Animator of the object named
 * AnimatorObjName.
 */
using UnityEngine;

public class SetAllBack : StateMachineBehaviour
{
    public string AnimatorObjName;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.Find(AnimatorObjName).GetComponent<Animator>().SetTrigger("SetAllBack");
    }
}
