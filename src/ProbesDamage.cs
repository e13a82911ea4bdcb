/*
 * Scores and damages the player on contact with this prop. A collision with an object tagged
 * Player damages its HealthScript, adds points to the GamePlayHud, shows floating score text and
 * can turn on an explosion. isCollision blocks further hits until CollisionEnable clears it three
 * seconds later, and currentHitsCount caps how many hits score in the played level. A trigger
 * contact instead shows the points text once and then disables scoring.
 */
using UnityEngine;
using System.Collections;

public class ProbesDamage : MonoBehaviour 
{
	public float playerCarDamage = 5f;

	public int winningPoints;

	public GameObject Explosion;

	public bool shouldAddWinningPoints=true;

	private bool isCollision=false;

	public bool shouldExploid;

	public bool isSpeedDependent;

	// to add maximum score with respect to collision count
	public int[] totalHitsCount;

	private int currentHitsCount;

	GameObject Player;
		
	void OnCollisionEnter (Collision collision) 
	{
        if (collision.gameObject.tag == "Player" && !isCollision)
        {
            isCollision = true;
            // totalHitsCount is indexed by the played level minus one, so it needs at least
            // one entry per level. Once the limit is reached, scoring stops for good because the
            // flag is never set back to true.
            if (currentHitsCount == totalHitsCount[Constant.Selected_Level - 1])
            {
                shouldAddWinningPoints = false;
            }

            if (shouldAddWinningPoints)
            {
                // Points then equal the car's speed cut to an int and the same value is dealt as
                // damage, e.g. speed 42.7 gives 42; otherwise damage is a fixed 30 and points are
                // the inspector's winningPoints.
                if (isSpeedDependent)
                {
                    winningPoints = (int)collision.gameObject.GetComponent<RCC_CarControllerV3>().speed;
                    collision.gameObject.GetComponent<HealthScript>().Damage(winningPoints);
                }
                else
                {
                    Debug.Log("HealthReduced");
                    collision.gameObject.GetComponent<HealthScript>().Damage(30);
                }

                // Both lookups go by tag on every scoring hit, so objects tagged Menu and
                // TextHandler must exist.
                GameObject.FindGameObjectWithTag("Menu").GetComponent<GamePlayHud>().UpdateScore(winningPoints);

                GameObject.FindGameObjectWithTag("TextHandler").GetComponent<ScoringTextAnimationHandler>().CreateText(winningPoints);
                currentHitsCount++;
            }
            if (shouldExploid)
            {
                Explosion.SetActive(true);
            }

            // Contacts are ignored for three seconds, and the explosion turns off when they end.
            StartCoroutine(CollisionEnable(3));
        }
	}
    private void OnTriggerEnter(Collider collision)
    {
        Debug.Log("collisioncollision.." + collision.gameObject.tag);
        if (collision.gameObject.tag == "Player" && !isCollision)
        {
            isCollision = true;
            // Shows the points once and turns scoring off; it never starts CollisionEnable, so
            // isCollision stays true and later contacts of either kind are ignored.
            if (shouldAddWinningPoints)
            {
                shouldAddWinningPoints = false;
                GameObject.FindGameObjectWithTag("TextHandler").GetComponent<ScoringTextAnimationHandler>().CreateText(winningPoints);
            }
        }
    }
    IEnumerator HideGameObject()
	{
		yield return new WaitForSeconds (3f);

		gameObject.SetActive (false);

	}

	IEnumerator  CollisionEnable(float time)
	{
		yield return new WaitForSeconds (time);
		isCollision = false;
        if (shouldExploid)
        {
            Explosion.SetActive(false);
        }

	}
}
