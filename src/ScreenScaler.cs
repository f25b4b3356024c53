using System;
using UnityEngine;

[Serializable]
public class ScreenScaler : MonoBehaviour
{

	/// <summary>
	/// Entries must be non-null.
	/// </summary>
	public Transform[] scaleObj;

	private float w;

	private float width;

	public virtual void Start()
	{
		this.w = 720f;
		if (Screen.width > 720)
		{
			this.width = 1f;
		}
		else
		{
			// Width 360 gives factor 0.5; the factor multiplies each object's current scale, so
			// running Start again shrinks objects further.
			this.width = (float)Screen.width / this.w;
		}
		for (int i = 0; i < this.scaleObj.Length; i++)
		{
			this.scaleObj[i].localScale = new Vector3(this.scaleObj[i].localScale.x * this.width, this.scaleObj[i].localScale.y * this.width, this.scaleObj[i].localScale.z * this.width);
		}
	}

	public virtual void Main()
	{
	}

	public ScreenScaler()
	{
	}
}
