/*
 * Makes the attached camera render a depth texture by setting depthTextureMode to Depth once at
 * start.
 */
using UnityEngine;
using UnityEngine.Rendering;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
    
    // Use this for initialization
    void Start ()
    {
        Set();
	}

    private void Set()
    {
        // Only a None mode is replaced, so any mode already set stays as it is.
        if(GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }

}
