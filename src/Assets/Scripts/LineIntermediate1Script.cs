/*
 * On trigger entry, marks the first intermediate line as passed: the shared static flag for a
 * Player-tagged collider, or that car's own CarAIScript flag for a CarAI-tagged one.
 */
using System;
using UnityEngine;
[Serializable]
public class LineIntermediate1Script : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			if (!LapTimeManagerScript.Intermediate1IsPassedForPlayer)
				LapTimeManagerScript.Intermediate1IsPassedForPlayer = true;
		}
		else if (other.tag == "CarAI")
		{
			CarAIScript CarAIInstance = (CarAIScript)other.GetComponent(typeof(CarAIScript));
			if (!CarAIInstance.Intermediate1IsPassedForCarAI)
				CarAIInstance.Intermediate1IsPassedForCarAI = true;
		}
	}
}
