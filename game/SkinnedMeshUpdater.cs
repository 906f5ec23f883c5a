using System;
using UnityEngine;

public class SkinnedMeshUpdater : MonoBehaviour
{
    [SerializeField]
    private SkinnedMeshRenderer original;

    // Update is called once per frame
    private void Update()
    {
	    if (Input.GetKeyDown(KeyCode.Space))
	    {
		    UpdateMeshRenderer(original);
	    }
    }

    public void UpdateMeshRenderer(SkinnedMeshRenderer newMeshRenderer)
    {
	    // Get the skeleton transforms from the 1st renderer.
	    SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
	    Transform[] existingSkelletonTransforms = gameObject.transform.GetComponentsInChildren<Transform>(true);
	    
	    // Now update the reference mesh.	   
	   	meshRenderer.sharedMesh = newMeshRenderer.sharedMesh;

		// Find all the bones referenced by this mesh in the original skeleton.  Put them into a matching array
		Transform[] animatedBones = new Transform[newMeshRenderer.bones.Length];
	    for (int boneOrder = 0; boneOrder < newMeshRenderer.bones.Length; boneOrder++) //find the order
	    {
		    animatedBones[boneOrder] = Array.Find(existingSkelletonTransforms, (c) => { return c.name == newMeshRenderer.bones[boneOrder].name; });
	    }

	    meshRenderer.bones = animatedBones;
    }
}
