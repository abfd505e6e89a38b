using UnityEngine;

[System.Serializable]
public class RotatingScript : MonoBehaviour
{	
    public GameObject BikeGameObject;
	// Use this for initialization
	public void Start ()
    {
        BikeGameObject.animation.Play("Idle-b");
    }
	
	// Update is called once per frame
	public void Update ()
    {
        // Turns 60 degrees per second, independent of frame rate.
        transform.Rotate(-Vector3.up*60*Time.deltaTime);
    }
}
