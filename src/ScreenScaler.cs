/*
 * Shrinks the listed transforms once at startup in proportion to screen width when it is under 720
 * pixels; wider screens leave them unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenScaler : MonoBehaviour
{

	public Transform[] scaleObj;

	private float referenceWidth;

	private float scale;

	public virtual void Start()
	{
		this.referenceWidth = 720f;
		if (Screen.width > this.referenceWidth)
		{
			this.scale = 1f;
		}
		else
		{
			// A 360-pixel-wide screen gives 360 / 720 = 0.5, halving each object.
			this.scale = Screen.width / this.referenceWidth;
		}
		for (int i = 0; i < this.scaleObj.Length; i++)
		{
			this.scaleObj[i].localScale = new Vector3(this.scaleObj[i].localScale.x * this.scale, this.scaleObj[i].localScale.y * this.scale, this.scaleObj[i].localScale.z * this.scale);
		}
	}

	public virtual void Main()
	{
	}

	public ScreenScaler()
	{
	}
}
