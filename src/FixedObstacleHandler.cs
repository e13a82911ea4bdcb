using UnityEngine;

public class FixedObstacleHandler : MonoBehaviour {

	void Awake () {
		// Child index is the played level - 1, so level 1 shows child 0; the level must not exceed
		// the child count.
		transform.GetChild(Constant.Selected_Level - 1).gameObject.SetActive(true);

	}
}
