/*
 * When the enemy's animator exits this state, it spawns the drop prefab at the enemy's position
 * with a 20 percent chance, then destroys the enemy.
 */
using UnityEngine;

public class AnimatorEnemy : StateMachineBehaviour {
    public GameObject drop;

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Range with int bounds excludes 100, so values run 0 to 99 and 20 of them pass the check
		// below.
		int value = Random.Range(0, 100);
        if (value < 20) {
            GameObject dropTemp = Instantiate(drop, animator.gameObject.transform.position, Quaternion.identity);
            dropTemp.GetComponent<Drop>().isFromRocket = true;
        }

        Destroy(animator.gameObject);
    }
}
