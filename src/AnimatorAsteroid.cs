/*
 * Destroys the animated object once its animator exits this state.
 */
using UnityEngine;

public class AnimatorAsteroid : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Destroy(animator.gameObject);
    }
}
