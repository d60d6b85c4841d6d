/*
 * Moves this object onto a spawn point when RespawnIt runs. It picks the nearest tagged point that
 * is farther from the player than a threshold drawn separately for each point, between 10 and 90
 * units.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
	
	public GameObject[] respawnPoints;
	protected GameObject thePlayer;
	protected GameObject theGhost;
	
	protected float dist;
	protected float closestDist;
	
	public GameObject closestSpawn;
	
	
	void Awake ()
	{
		respawnPoints = GameObject.FindGameObjectsWithTag ("EnemySpawn");
		thePlayer = GameObject.Find ("Player");
		theGhost = GameObject.Find ("Ghost Capsule");

	}
	
	public void RespawnIt ()
	{
		closestDist = Mathf.Infinity;



				foreach (GameObject enemies in respawnPoints) {
						dist = Vector3.Distance (enemies.transform.position, thePlayer.transform.position);
						// With points 20 and 50 units away and thresholds of 35 and 12, only the
						// point 50 away passes, so it becomes closestSpawn.
						if (dist > Random.Range (10f, 90f) && dist < closestDist) {
								closestDist = dist;
								closestSpawn = enemies;
						}

				}

		if (closestSpawn != null) {
				transform.position = closestSpawn.transform.position;
				transform.rotation = closestSpawn.transform.rotation; 
		}


		
	}
	
}
