/*
 * Spins its object around the world up axis at ten degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class camOrbit : MonoBehaviour
{
    public float ySpeed;

	public virtual void Start ()
	{
		ySpeed = 60;
	}
	
	public virtual void FixedUpdate ()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 10, Space.World);
	}
}
