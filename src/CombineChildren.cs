/*
 * Merges the meshes of all child mesh filters at start into one new child object per material, and
 * hides the original renderers so only the merged meshes draw. Materials are first collected from
 * every child renderer. Each mesh is then grouped under its renderer's first shared material, with
 * a transform relative to this object. Finally, one combined mesh is built for each group.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class that combines lots of children meshes together
/// into a single object.
/// </summary>
[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	void Start ()
	{
		// Find all children
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Dictionary<Material, List<CombineInstance>> materialToMesh = new Dictionary<Material, List<CombineInstance>>();
		
		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mr in mrs)
		{
			foreach (Material mat in mr.sharedMaterials)
			{
				if (mat != null && !materialToMesh.ContainsKey(mat))
					materialToMesh.Add(mat, new List<CombineInstance>());
			}
		}
		
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		foreach (MeshFilter meshFilter in meshFilters)
		{
			// Filters with no mesh, no renderer or no first material are skipped, and those
			// children stay visible.
			if (meshFilter.sharedMesh == null || meshFilter.renderer == null || meshFilter.renderer.sharedMaterial == null)
				continue;
			
			CombineInstance ci = new CombineInstance();
			ci.mesh = meshFilter.sharedMesh;
			// Maps mesh vertices into this object's local space, so the combined child, placed at
			// an identity local transform, draws them where they were.
			ci.transform = myTransform * meshFilter.transform.localToWorldMatrix;
			
			Material mat = meshFilter.renderer.sharedMaterial;
			List<CombineInstance> combines = materialToMesh[mat];
			combines.Add(ci);
			
			meshFilter.renderer.enabled = false;
		}
		
		// A material found in the first pass but used by no filter still gets a child, built from
		// an empty list.
		foreach (Material m in materialToMesh.Keys)
		{
			GameObject go = new GameObject("Combined mesh");
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
			go.AddComponent(typeof(MeshFilter));
			go.AddComponent<MeshRenderer>();
            // Merges everything in the group into one submesh with the stored transforms applied.
            go.GetComponent<MeshFilter>().mesh.CombineMeshes(materialToMesh[m].ToArray(), true, true);
            go.GetComponent<MeshRenderer>().material = m;
		}
	}
}
