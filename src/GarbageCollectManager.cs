/*
 * Triggers a full garbage collection once every frameFreq frames, counted by Time.frameCount.
 */
using UnityEngine;
using System.Timers;
using System;

public class GarbageCollectManager : MonoBehaviour {
		public int frameFreq = 30;
 
        private void Update() {
                if (Time.frameCount % frameFreq == 0) {
                        System.GC.Collect();
                }
        }
}
