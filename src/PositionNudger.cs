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
		if (gSkin)
		{
			GUI.skin = gSkin;
		}
		
		// RepeatButton returns true on each GUI event while held, so a held button moves 0.08
		// units per event. The rects are fixed pixel positions and do not scale with screen size.
		if (GUI.RepeatButton(new Rect(799, 656, 75, 52), string.Empty))
		{
			float newX = this.transform.position.x - 0.08f;
			Vector3 pos = this.transform.position;
			pos.x = newX;
			this.transform.position = pos;
		}
		
		// The buttons have no text, so each one's meaning comes only from the skin art at these
		// rects.
		if (GUI.RepeatButton(new Rect(651, 656, 75, 52), string.Empty))
		{
			float newX = this.transform.position.x + 0.08f;
			Vector3 pos = this.transform.position;
			pos.x = newX;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(641, 714, 75, 52), string.Empty))
		{
			float newY = this.transform.position.y + 0.08f;
			Vector3 pos = this.transform.position;
			pos.y = newY;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(808, 714, 75, 52), string.Empty))
		{
			float newY = this.transform.position.y - 0.08f;
			Vector3 pos = this.transform.position;
			pos.y = newY;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(724, 708, 75, 57), string.Empty))
		{
			float newZ = this.transform.position.z - 0.08f;
			Vector3 pos = this.transform.position;
			pos.z = newZ;
			this.transform.position = pos;
		}
		
		if (GUI.RepeatButton(new Rect(724, 604, 75, 52), string.Empty))
		{
			float newZ = this.transform.position.z + 0.08f;
			Vector3 pos = this.transform.position;
			pos.z = newZ;
			this.transform.position = pos;
		}
		
		// The centre button restores the start position (0, 3.92, -13.9), which lies inside the
		// clamp box below.
		if (GUI.RepeatButton(new Rect(725, 656, 75, 52), string.Empty))
		{
			int resetX = 0;
			Vector3 posX = this.transform.position;
			posX.x = resetX;
			this.transform.position = posX;
			
			float resetY = 3.92f;
			Vector3 posY = this.transform.position;
			posY.y = resetY;
			this.transform.position = posY;
			float resetZ = -13.9f;
			Vector3 posZ = this.transform.position;
			posZ.z = resetZ;
			this.transform.position = posZ;
		}
		
		// The clamps run after the buttons, so no nudge in the same event can leave x -3.2..3.2, y
		// 0.8..9.1, z -19.9..-5.5.
		if (this.transform.position.x < -3.2f)
		{
			float minX = -3.2f;
			Vector3 pos = this.transform.position;
			pos.x = minX;
			this.transform.position = pos;
		}
		
		if (this.transform.position.x > 3.2f)
		{
			float maxX = 3.2f;
			Vector3 pos = this.transform.position;
			pos.x = maxX;
			this.transform.position = pos;
		}
		
		if (this.transform.position.y < 0.8f)
		{
			float minY = 0.8f;
			Vector3 pos = this.transform.position;
			pos.y = minY;
			this.transform.position = pos;
		}
		
		if (this.transform.position.y > 9.1f)
		{
			float maxY = 9.1f;
			Vector3 pos = this.transform.position;
			pos.y = maxY;
			this.transform.position = pos;
		}
		
		if (this.transform.position.z < -19.9f)
		{
			float minZ = -19.9f;
			Vector3 pos = this.transform.position;
			pos.z = minZ;
			this.transform.position = pos;
		}
		
		if (this.transform.position.z > -5.5f)
		{

			float maxZ = -05.5f;
			Vector3 pos = this.transform.position;
			pos.z = maxZ;
			this.transform.position = pos;
		}
	}
	
	public virtual void Main()
	{
	}
}
