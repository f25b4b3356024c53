/*
 * Turns the object by mySpeed degrees each frame rather than per second; the zero default leaves
 * it still.
 */
using UnityEngine;

[System.Serializable]
public class Spinner : MonoBehaviour
{
	public Vector3 mySpeed;
	
	public Spinner()
	{
		this.mySpeed = new Vector3(0, 0, 0);
	}
	
	public virtual void Update()
	{
		this.transform.Rotate(this.mySpeed);
	}
	
	public virtual void Main()
	{
	}
}
