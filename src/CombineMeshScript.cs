/*
 * At start, merges the meshes of this object and its active children into its own MeshFilter and
 * hides the sources. Vertices are baked in world space, so the result lines up only when this
 * object's transform is the identity.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

public class CombineMeshScript : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {

        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();

        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        // This object's own MeshFilter is in the list, so it was switched off too and is turned
        // back on here.
        transform.gameObject.SetActive(true);
    }
}
