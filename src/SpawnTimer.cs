/*
 * Runs the ghost's spawn cycle by switching this object's children on and off. Awake reads the
 * "Nights" PlayerPrefs value to set a lifetime range, Start hides the children and draws the first
 * delay, and Update counts time against that delay. On spawning it calls RespawnIt and Repath on
 * the ghost capsule. Despawning waits until GhostAI's volTimer has fallen to zero and the capsule
 * is off camera. The static ghostActive flag records which phase is running.
 */
using System;
using UnityEngine;

public class SpawnTimer : MonoBehaviour {

		//The script to attached on a gameObject to timer when enemies are spawning.
		protected GameObject theGhostObject;									// The ghost gameObject.
		protected GameObject theGhost;										// the ghost gameObject

	   public float ghostTimer;											// A timer to check when the ghost has been destroyed.
	   public float ghostRandom;											//when to spawn a ghost between random seconds.
	   public static bool ghostActive;
		protected float minLife;
		protected float maxLife;


		void Awake(){
				
				// With Nights below 1 no branch matches, so both bounds stay 0 and every drawn
				// delay is 0.
				if(PlayerPrefs.GetInt("Nights") == 1){
						minLife = 90;
						maxLife = 2 * 60;
				}if(PlayerPrefs.GetInt("Nights") == 2){
						minLife = 60;
						maxLife = 90;
				}if(PlayerPrefs.GetInt("Nights") == 3){
						minLife = 40;
						maxLife = 80;
				}if(PlayerPrefs.GetInt("Nights") == 4){
						minLife = 40;
						maxLife = 70;
				} if(PlayerPrefs.GetInt("Nights") == 5){
						minLife = 40;
						maxLife = 60;
				}if(PlayerPrefs.GetInt("Nights") == 6){
						minLife = 40;
						maxLife = 50;
				}if(PlayerPrefs.GetInt("Nights") >= 7){
						minLife = 30;
						maxLife = 40;
				}
					
		}

		void Start () {

			theGhostObject = GameObject.Find ("Ghost");
			theGhost = GameObject.Find("Ghost Capsule");
			
			ghostRandom = UnityEngine.Random.Range(minLife,maxLife);
			foreach (Transform enemy in transform) {
			enemy.gameObject.SetActive(false);
				ghostActive = false;
			}
			
			
		}
		void Update () {
				
			
				ghostTimer += Time.deltaTime;

			if(ghostTimer >= ghostRandom && ghostActive == false && Candle.candleToggle == false){
				foreach (Transform enemy in transform) {
					enemy.gameObject.SetActive(true);
						theGhost.GetComponent<EnemySpawn>().RespawnIt();
						theGhost.GetComponent<AIFollow>().Repath();
						ghostActive = true;
						ghostTimer = 0;
						// While the ghost is active, the despawn check uses a fixed 60–90 s window
						// instead of the night's range.
						ghostRandom = UnityEngine.Random.Range(60f,90f);
				}
				



				}else if(ghostTimer >= ghostRandom && ghostActive == true && theGhostObject.GetComponent<GhostAI>().volTimer == 0 && theGhost.GetComponent<Renderer>().IsVisibleFrom(Camera.main) == false){
					
					foreach (Transform enemy in transform) {
						enemy.gameObject.SetActive(false);
						theGhostObject.GetComponent<GhostAI>().randomMoveSelected = false;
						ghostActive = false;
						ghostTimer = 0;
						ghostRandom = UnityEngine.Random.Range(minLife,maxLife);
					}
				}

			 }
		}
