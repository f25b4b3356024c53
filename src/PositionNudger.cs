/*
 * Lets the player move this object with seven on-screen repeat buttons while keeping it inside a
 * fixed box. Each held button shifts one axis by 0.08 per OnGUI call, and one button resets the
 * position. The clamps after the buttons run on every call, so any move ends inside the box.
 */
using UnityEngine;

[System.Serializable]
public class PositionNudger : MonoBehaviour
{
	public GUISkin gSkin;
	
	public PositionNudger()
	{
	}
	
	public virtual void OnGUI()
	{
		// The buttons have empty labels, so their look comes from gSkin when one is set.
		if (gSkin)
		{
			GUI.skin = gSkin;
		}
		
		if (GUI.RepeatButton(new Rect(799, 656, 75, 52), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.x -= 0.08f;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(651, 656, 75, 52), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.x += 0.08f;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(641, 714, 75, 52), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.y += 0.08f;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(808, 714, 75, 52), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.y -= 0.08f;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(724, 708, 75, 57), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.z -= 0.08f;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(724, 604, 75, 52), string.Empty))
		{
			Vector3 pos = this.transform.position;
			pos.z += 0.08f;
			this.transform.position = pos;
		}
		
		// Jumps back to (0, 3.92, -13.9), which lies inside the box.
		if (GUI.RepeatButton(new Rect(725, 656, 75, 52), string.Empty))
		{
			this.transform.position = new Vector3(0, 3.92f, -13.9f);
		}
		
		// The limits are x from -3.2 to 3.2, y from 0.8 to 9.1 and z from -19.9 to -5.5. From x =
		// 3.15, one +x step gives 3.23, which is clamped back to 3.2.
		if (this.transform.position.x < -3.2f)
		{
			Vector3 pos = this.transform.position;
			pos.x = -3.2f;
			this.transform.position = pos;
		}
		
		if (this.transform.position.x > 3.2f)
		{
			Vector3 pos = this.transform.position;
			pos.x = 3.2f;
			this.transform.position = pos;
		}
		
		if (this.transform.position.y < 0.8f)
		{
			Vector3 pos = this.transform.position;
			pos.y = 0.8f;
			this.transform.position = pos;
		}
		
		if (this.transform.position.y > 9.1f)
		{
			Vector3 pos = this.transform.position;
			pos.y = 9.1f;
			this.transform.position = pos;
		}
		
		if (this.transform.position.z < -19.9f)
		{
			Vector3 pos = this.transform.position;
			pos.z = -19.9f;
			this.transform.position = pos;
		}
		
		if (this.transform.position.z > -5.5f)
		{
			Vector3 pos = this.transform.position;
			pos.z = -5.5f;
			this.transform.position = pos;
		}
	}
	
	public virtual void Main()
	{
	}
}
