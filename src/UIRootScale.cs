/*
 * Keeps the sibling UIRoot's height sized so a manualWidth by manualHeight layout fits the
 * screen's width, rewriting it every frame, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRootScale : MonoBehaviour
{
    private UIRoot uiRoot_;

    public int manualWidth = 1280;
    public int manualHeight = 720;

    public float ratio
    {
        get
        {
            if (!uiRoot_) return 1.0f;
            return (float)Screen.height / (float)uiRoot_.manualHeight;
        }
    }

    // Use this for initialization
	void Awake ()
    {
        uiRoot_ = GetComponent<UIRoot>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;
        int height = manualHeight;

        // Above 1 means the screen is narrower than the layout: at 1024x768 with 1280x720,
        // (768*1280)/(1024*720) ≈ 1.33, giving height 960.
        float sourceRatio = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
        if (sourceRatio > 1.0f) height = (int)(height * sourceRatio);

        if (uiRoot_.scalingStyle != UIRoot.Scaling.Constrained) uiRoot_.scalingStyle = UIRoot.Scaling.Constrained;
        if (uiRoot_.manualHeight != height) uiRoot_.manualHeight = height;
        // Opening these limits lets Constrained scaling use manualHeight unchanged.
        if (uiRoot_.minimumHeight > 1) uiRoot_.minimumHeight = 1;
        if (uiRoot_.maximumHeight < int.MaxValue) uiRoot_.maximumHeight = int.MaxValue;
	}
}
