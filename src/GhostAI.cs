using UnityEngine;
using System;

public class GhostAI : MonoBehaviour {
		protected RaycastHit hit;										//hit is the raycast
		protected GameObject thePlayer;									//the gameobject player
		protected GameObject theGhost;									//the gameobject ghost
		protected GameObject theGhostGroup;											//the gameObject SpawnTimer
		protected GameObject theSkeleton;											//the gameObject skeletonNormal
		protected GameObject theZombie;										//the gameObject zombieLOD
		protected GameObject theLight;										//the gameObject theLight
		protected GameObject theExit;
		public AudioClip[] sightSound;												//the sound array for sight.
		protected bool agro;											//bool is Ghost agrod.
		protected bool attack;										// bool to check if the ghost is attacking.
		public  int attackType;										//int to check which attack animation the ghost should play
		public  float sightTimer;										//float to check how long the ghost has been agrod
		public float volTimer;										//float to increase the sound comming from the ghost once agrod.
		public float rage;										//the timer before the ghost goes into rage mode.
		protected float searchTime;									//how long the ghost will stay agrod before returning to passive.
		protected float idleTimer;										//seconds after spawn before ghost will moves.
		private DoorSound Doorjs;										//calling variable Doorjs from script Doorsound, which needs to be attached
		protected int attackDamage;
		protected float doorWait;									//the float for the time it takes the ghost to pass the door to OpenDoor animation
		protected int health;
		public AudioClip rageSound;
		public bool rageTrigger;
		
		public float rageTimer;
		protected float dist;
		protected float randomMove = 0;
		public bool randomMoveSelected = false;
		
		/// <summary>
		/// Night from PlayerPrefs picks damage, seconds of sight before rage, and seconds unseen
		/// before giving up. A night below 1 matches nothing, so all stay 0.
		/// </summary>
		void Awake(){

				if (PlayerPrefs.GetInt("Nights") == 1) {
						attackDamage = 100;
						rageTimer = 1.5f * 60;
						searchTime = 10;
				}
				if (PlayerPrefs.GetInt("Nights") == 2) {
						attackDamage = 100;
						rageTimer = 1 * 60;
						searchTime = 10;
				}
				if (PlayerPrefs.GetInt("Nights") == 3) {
						attackDamage = 100;
						rageTimer = 40;
						searchTime = 20;
				}
				if (PlayerPrefs.GetInt("Nights") == 4) {
						attackDamage = 100;
						rageTimer = 20;
						searchTime = 20;
				}
				if (PlayerPrefs.GetInt("Nights") == 5) {
						attackDamage = 100;
						rageTimer = 20;
						searchTime =  30;
				}
				if (PlayerPrefs.GetInt("Nights") == 6) {
						attackDamage = 100;
						rageTimer = 20;
						searchTime = 30;
				}
				if (PlayerPrefs.GetInt("Nights") >= 7) {
						attackDamage = 100;
						rageTimer = 20;
						searchTime = 40;
				}
		}
	
		void Start () {

				thePlayer = GameObject.Find("Capsule");
				theGhost = GameObject.Find("Ghost Capsule");
				theGhostGroup = GameObject.Find("Ghost Group");
				theSkeleton = GameObject.Find("skeletonNormal");
				theZombie = GameObject.Find ("ZombieLOD1");
				theLight = GameObject.Find ("Light");
				theExit = GameObject.Find ("stepladder-fbx");
		}
		
		void Update () {
				dist = Vector3.Distance (theGhost.transform.position, thePlayer.transform.position);
				health = thePlayer.transform.parent.GetComponent<PlayerHealth> ().health;	
				// Sweeps the ghost camera 90 degrees either side of the ghost's heading, 2.5 s
				// each way.
				theGhost.transform.FindChild ("Ghost Camera").transform.eulerAngles = new Vector3(0, Mathf.LerpAngle((theGhost.transform.eulerAngles.y - 90.0f),(theGhost.transform.eulerAngles.y + 90.0f), Mathf.PingPong(Time.time / 2.5f, 1.0f)), 0);

				
				//Ghost Sight.
				theGhost.GetComponent<AudioSource>().volume = volTimer;
			
				Debug.DrawLine(transform.position, thePlayer.transform.position, Color.red);							// Raycasting used to work out if player has been seen.
			 	// Everything below runs only while the line hits something and the player is
			 	// alive.
			 	if (Physics.Linecast(transform.position, thePlayer.transform.position, out hit) && health > 0){

					// Movement states are skipped while attacking or while a door or attack wait
					// is counting down.
					if (attack == false && doorWait <=0 ) {

						// A stopped ghost starts moving only when it hits the player, is on screen
						// and is within 7 units.
						if (theGhost.GetComponent<AIFollow> ().canMove == false) {

								theZombie.transform.GetComponent<Animation>().Play ("idle");
								theZombie.transform.GetComponent<Animation>() ["idle"].speed = 0.5f;
								GetComponent<AudioSource> ().Stop ();
							
								if (hit.collider.gameObject.name == "Player" && transform.parent.GetComponent<Renderer> ().IsVisibleFrom (Camera.main) && dist < 7) {
									theGhost.GetComponent<AIFollow>().Repath();
									theGhost.GetComponent<AIFollow> ().canMove = true;
						
								} else {
									theGhost.GetComponent<AIFollow> ().canMove = false; //turn idleTimer forever on any other case
								}
							
						}else if(agro == false) {
								theGhost.GetComponent<AIFollow>().speed = 2;
								theZombie.transform.GetComponent<Animation>().Play ("walking2InPlace");
								theZombie.transform.GetComponent<Animation>() ["walking2InPlace"].speed = 3f;



						}else{
							// Night 8 and above rages at once, lower nights once rage reaches
							// rageTimer; rageTrigger limits the rage sound to one play per chase.
							if (PlayerPrefs.GetInt("Nights") >= 8 || rage >= rageTimer){
								if(!rageTrigger){
									rageTrigger = true;
									AudioSource.PlayClipAtPoint(rageSound, Camera.main.transform.position);
								}
						
							theGhost.GetComponent<AIFollow>().speed = 4;
							theZombie.transform.GetComponent<Animation>().Play ("RunninInPlace");
							theZombie.transform.GetComponent<Animation>() ["RunninInPlace"].speed = 1.5f;
									
							
							}
									else if (PlayerPrefs.GetInt("Nights") == 1 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 2 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 3 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 4 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 5 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 6 && rage < rageTimer || PlayerPrefs.GetInt("Nights") == 7 && rage < rageTimer){
								theGhost.GetComponent<AIFollow>().speed = 2;
								theZombie.transform.GetComponent<Animation>().Play ("walking2InPlace");
								theZombie.transform.GetComponent<Animation>() ["walking2InPlace"].speed = 3f;
							
							
							}
						
					
					
									if (GetComponent<AudioSource> ().isPlaying == false) {
											GetComponent<AudioSource> ().Play ();
								
									}
						}
						}else{

						//If attacking, stop movement.
						theGhost.GetComponent<AIFollow>().speed = 0;
					
					}

					//Attack Wait.
					if (doorWait > 0) {
							doorWait -= Time.deltaTime;
							if (doorWait < 0){

							theGhost.GetComponent<AIFollow>().canMove = true;
							
							}
					}	else if(agro == false){
							

						
							// Range(0,3) gives 0, 1 or 2: stand still one time in three, move two
							// in three. Only the first roll counts until SpawnTimer clears
							// randomMoveSelected.
							randomMove = UnityEngine.Random.Range(0,3);
							if(randomMove == 0 && randomMoveSelected == false) {
									
										
										randomMoveSelected = true;
										theGhost.GetComponent<AIFollow>().canMove = false;
								}else if(randomMove >= 1 && randomMoveSelected == false){
										
										randomMoveSelected = true;
										theGhost.GetComponent<AIFollow>().canMove = true;

								}
						
						}
				// First sighting needs EnemySight.visible and more than 1.5 units of distance;
				// shake 1 lasts about a second with Shake's default decreaseFactor.
				if (hit.collider.gameObject.name == "Player" && agro == false && thePlayer.GetComponent<EnemySight>().visible == true && hit.distance > 1.5f) {

								Camera.main.GetComponent<Shake>().shake = 1f; //shake the camera.
								GetComponent<AudioSource>().PlayOneShot (sightSound[UnityEngine.Random.Range(0, sightSound.Length)], 1f); //gives random sight audio based on list within the 

								theZombie.GetComponent<AudioSource> ().Play ();
								agro = true;
								theGhost.GetComponent<AIFollow>().Resume();
								theGhost.GetComponent<AIFollow>().Repath();
								theGhost.GetComponent<AIFollow>().canMove = true;
								
						} 

				// Also runs on the frame agro was just set above, so the first sighting already
				// adds rage and volume.
				if (hit.collider.gameObject.name == "Player" && agro == true && thePlayer.GetComponent<EnemySight>().visible == true && hit.distance > 1.5f) {
								sightTimer = 0;
								
								if (theGhost.transform.GetComponent<AudioSource>().isPlaying == false) {
										theGhost.transform.GetComponent<AudioSource>().Play ();
								}
								// Volume rises 0.1 per second in sight, hitting the 0.5 cap after
								// 5 s.
								volTimer += Time.deltaTime / 10;
								rage += Time.deltaTime;
								theGhost.GetComponent<AIFollow>().Resume();
								theGhost.GetComponent<AIFollow>().Repath();
								theGhost.GetComponent<AIFollow>().canMove = true;
 								
						} 
				if (hit.collider.gameObject.name == "Player" && agro == true && hit.distance <= 1.5f && theExit.GetComponent<EndGame>().EndStatus == false) {
								attack = true;
								thePlayer.transform.parent.GetComponent<PlayerHealth>().Attack(attackDamage);			//attack the player

				if(doorWait <= 0){
						attackType = UnityEngine.Random.Range (0, 2);													//select a random attack animation from 2 choices
				}
								if (attackType == 0) {
										theZombie.transform.GetComponent<Animation>().CrossFade ("attack", 0.2f);
								}
								else {
										theZombie.transform.GetComponent<Animation>().CrossFade ("headbutt", 0.2f);

								}
								// The attack reuses doorWait, so movement stays skipped and
								// canMove returns when it passes zero.
								doorWait = 2; //Once the ghost has attacked wait 2s
						}else attack = false;
						

				// An agro ghost knocks on a closed door within 1.5 units; a passive one opens it
				// within 2.5.
				if (hit.collider.gameObject.name == "Main Door" && agro == true && hit.distance < 1.5f) {

						Doorjs = hit.transform.parent.GetComponent<DoorSound>();
						if (Doorjs.doorOpen == false){
						doorWait = 3f; //Once the ghost has knocked on the door, wait 3s
						theGhost.GetComponent<AIFollow>().canMove = false;
						hit.collider.gameObject.transform.parent.GetComponent<Animation>().Play("DoorKnock");
						}
				}


			if (hit.collider.gameObject.name == "Main Door" && agro == false && hit.distance < 2.5f) {
					
					Doorjs = hit.transform.parent.GetComponent<DoorSound>();
					if (Doorjs.doorOpen == false){
					doorWait = 3f; //Once the ghost has passed through the door, wait 3s
					theGhost.GetComponent<AIFollow>().canMove = false;
					hit.collider.gameObject.transform.parent.GetComponent<Animation>().Play("OpenDoor");
					}
					}
			
			
				// Any object between ghost and player counts as lost sight; volume still rises, at
				// half the in-sight rate.
				if (hit.collider.gameObject.name != "Player" && agro == true) {
								sightTimer += Time.deltaTime;
								volTimer += Time.deltaTime /20;

								if(doorWait <= 0 ){
								theGhost.GetComponent<AIFollow>().Resume();
								theGhost.GetComponent<AIFollow> ().Repath ();
								}
						}
				
				//If the sight timer is more than the search time.
				if(sightTimer > searchTime){
				
					agro = false;
					theGhost.GetComponent<AIFollow>().canMove = false;
					theZombie.GetComponent<AudioSource> ().Stop ();
					volTimer -= Time.deltaTime /20;
					if(volTimer <= 0){
						theGhost.transform.GetComponent<AudioSource>().Stop();
						sightTimer = 0;
						rage = 0;
						rageTrigger = false;
						// Making ghostTimer equal ghostRandom lets SpawnTimer despawn the ghost as
						// soon as it is off screen.
						theGhostGroup.GetComponent<SpawnTimer>().ghostTimer = theGhostGroup.GetComponent<SpawnTimer>().ghostRandom;
					
					}
				
				}
					
				}

				//Sound volume minimum.
				if(volTimer >= 0.5f){
					volTimer = 0.5f;
				}
				if(volTimer <= 0){
					volTimer = 0f;
				}

		}
}
