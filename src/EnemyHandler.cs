/*
 * Activates one enemy group per level: level 3 and above uses _enemies[level - 3], and lower
 * levels get none.
 */
using UnityEngine;

public class EnemyHandler : MonoBehaviour
{

	public GameObject[] _enemies;

	void Awake()
	{
	}

	public void CreateEnemies()
	{
		if (Constant.Selected_Level > 2)
		{
			_enemies[Constant.Selected_Level - 3].SetActive(true);
		}
	}


}
