using System;
using UnityEngine;

public class Shake : MonoBehaviour {

		//Script to shake the camera once an event has been triggered. If it doesn't work make these public, drag the camera and rigidbody which moves the player into the script manually.
		//Transforms wasn't loading for some OCD reasons.
		public Transform camTransform;
		public float shake;
		private Vector3 originalPos;
			
			public float shakeAmount = 0.7f;
				public float decreaseFactor = 1.0f;


				void Awake()
						{
								if (camTransform == null)
								{
										camTransform = GetComponent(typeof(Transform)) as Transform;
								}
						}

				void OnEnable()
						{
								// Shaking jitters around this position and snaps back to it.
								originalPos = camTransform.localPosition;
						}

				void Update()
						{
					if (shake > 0){
							Camera.main.GetComponent<Animation> ().enabled = false;
								camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
								// shake counts down in seconds at decreaseFactor 1, so shake 1
								// gives one second of jitter up to 0.7 units.
								shake -= Time.deltaTime * decreaseFactor;
					}else{
							Camera.main.GetComponent<Animation> ().enabled = true;
							shake = 0;
								camTransform.localPosition = originalPos;
					}
						}
}
