/*
 * Stores the selected level in the static game_level on Awake. Level 1 shows enviorment's first
 * child, and level 2 hides it and shows the second child. Other levels leave both children
 * unchanged.
 */
using UnityEngine;

public class custom_script : MonoBehaviour {

	public GameObject level1_barrier;
	public static int game_level;
   
    public GameObject enviorment; 
 
	void Awake () {
		game_level = Constant.Selected_Level;
		if (game_level == 1)
		{
            enviorment.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (game_level == 2)
        {
            enviorment.transform.GetChild(0).gameObject.SetActive(false);
            enviorment.transform.GetChild(1).gameObject.SetActive(true);
        }
	}

	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



}
