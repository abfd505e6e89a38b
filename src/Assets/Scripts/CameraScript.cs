/*
 * Runs a chase camera. Each LateUpdate damps its heading and height toward the target's, places
 * itself distance units behind along that damped heading, and aims at a point aboveHead above the
 * target. LateUpdate runs after objects have moved, so the camera sees the target's final position
 * for the frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraScript : MonoBehaviour
{
    	public Transform target;
	public float heightDamping;
	public float rotationDamping;
	public float distance;
	public float height;
	public float aboveHead;
	
	public void Start()
	{
	        heightDamping = 4;
	        rotationDamping = 4;
	        height = 2;
	        distance =4.5f;
	        aboveHead = 0.75f;
	}

	public void LateUpdate()
	{
	    	if (!target)
		        return;
	    
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// LerpAngle wraps at 360, so a heading of 350 moving toward 10 passes through 0. With
		// damping 4 at 60 fps, the factor is about 0.067 per frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// The camera is placed horizontally behind the target first. The height is replaced by the
		// damped value afterwards.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		Vector3 newPosition = transform.position;
		newPosition.y = currentHeight;
		transform.position = newPosition;
		
		transform.LookAt(target.position + new Vector3(0, aboveHead, 0));
	}
}
