using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{ 
    public Camera m_Camera;

     void Update()
     {
         // Forward points along the camera's forward direction, with camera up, so the front
         // faces the camera and billboards stay parallel.
         transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
             m_Camera.transform.rotation * Vector3.up);
     
         // Offset is along world Z and requires a parent.
         transform.position = transform.parent.transform.position - new Vector3(0f, 0f, 0.5f);
     }
}
