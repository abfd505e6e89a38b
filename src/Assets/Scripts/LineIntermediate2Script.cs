/*
 * On trigger entry, marks the second intermediate line as passed: the shared static flag for a
 * Player-tagged collider, or that car's own CarAIScript flag for a CarAI-tagged one.
 */
using System;
using UnityEngine;
[Serializable]
public class LineIntermediate2Script : MonoBehaviour
{
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			if (!LapTimeManagerScript.Intermediate2IsPassedForPlayer)
				LapTimeManagerScript.Intermediate2IsPassedForPlayer = true;
		}
		else if (other.tag == "CarAI")
		{
			CarAIScript CarAIInstance = (CarAIScript)other.GetComponent(typeof(CarAIScript));
			if (!CarAIInstance.Intermediate2IsPassedForCarAI)
				CarAIInstance.Intermediate2IsPassedForCarAI = true;
		}
	}
}
