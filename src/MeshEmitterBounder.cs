/*
 * Every frame, looks up the sibling SkinnedMeshRenderer and MeshFilter and copies the renderer's
 * shared mesh into the filter, so the filter always shows the mesh the skinned renderer currently
 * holds.
 */
using System;
using UnityEngine;

[Serializable]
public class MeshEmitterBounder : MonoBehaviour
{
    public MeshEmitterBounder()
    {
    }
    
    public virtual void Update()
    {
        SkinnedMeshRenderer skinnedMeshRenderer = this.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
        MeshFilter meshFilter = this.GetComponent(typeof(MeshFilter)) as MeshFilter;
        meshFilter.mesh = skinnedMeshRenderer.sharedMesh;
        meshFilter.sharedMesh = skinnedMeshRenderer.sharedMesh;
    }
    
    public virtual void Main()
    {
    }
}
