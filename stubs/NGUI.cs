// Stand-in for the NGUI plug-in: UILabel, UIFont and UIRoot as plain MonoBehaviours that keep the fields the
// game sets. Nothing is drawn; the host prints the active labels' text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public UIFont font;
}

public class UIFont : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		Flexible,
		Constrained
	}

	public Scaling scalingStyle;
	public int manualHeight;
	public int minimumHeight;
	public int maximumHeight;
}
