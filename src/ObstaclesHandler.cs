/*
 * From level 3 on, shows a random number of the first children of this object.
 */
using UnityEngine;

public class ObstaclesHandler : MonoBehaviour {

	public GameObject[] _Containers,_Cones,_Barrels,_Tyres,_Ramps,_CrashingCars,_JoinedObstacles;
	public int start, end;

	void Awake()
	{
		
		if(Constant.Selected_Level >= 3)
		{
			// Integer Random.Range excludes end, so start 2 and end 5 show 2 to 4 children. end
			// must not exceed the child count.
			int tempCount = Random.Range(start, end);
			for (int i=0; i<tempCount; i++)
				transform.GetChild(i).gameObject.SetActive(true);
		}

    }
}
