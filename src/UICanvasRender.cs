/*
 * Switches the assigned canvas to screen-space-camera rendering on Awake.
 */
using UnityEngine;

public class UICanvasRender : MonoBehaviour {

    [SerializeField]
    private Canvas m_UICanvas;

	void Awake () {

        m_UICanvas.renderMode = RenderMode.ScreenSpaceCamera;
	}
}
