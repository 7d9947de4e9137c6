/*
 * Keeps a bounded window of recent float samples: once maxSize is reached, each new value evicts
 * the oldest, and the samples can be averaged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
public class FixedScrollQueue : Queue<float> {
	int maxSize;
	public		FixedScrollQueue(int maxSize){
		this.maxSize = maxSize;
	}
	public		bool HasScrollHistory(){
		return this.Count > 2;
	}
	public		float AverageInertia(){
		float sum=0;
		foreach (float value in this) {
			sum += value;
		}
		return sum / this.Count;
		}
	public		void EnqueueFloat(float value){
		if (this.Count == this.maxSize) {
			this.Dequeue ();
		}
		Enqueue (value);
	}

}
}
