using UnityEngine;

public class FixedObstacleHandler : MonoBehaviour {

	void Awake () {
		// Child index is currentLevel - 1, so level 1 shows child 0; the level must not exceed the
		// child count.
		transform.GetChild(Constant.currentLevel - 1).gameObject.SetActive(true);

	}
}
