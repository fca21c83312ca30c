/*
 * Keeps a particle mesh facing the rendering camera by rewriting its vertices before each render.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices;
	
	void Awake() 
	{
		// It works on a copy of the renderer's mesh so the shared asset stays unchanged, and it
		// caches the original vertices, because mesh.vertices returns a new array on each access.
		mesh = (Mesh)Instantiate((Mesh)GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		vertices = new Vector3[mesh.vertices.Length];
		for (int i=0; i<vertices.Length; i++) 
		{
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];
	}
	
	void OnWillRenderObject() 
	{
		if (mesh == null || Camera.current == null) 
		{
			return;
        }

		Quaternion ViewRotation = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion invRotation = Quaternion.Inverse(transform.rotation);
		for (int i=0; i<rvertices.Length; i++) 
		{
	        // Each vertex is turned to the camera's orientation and then has the object's own
	        // rotation undone, so once the transform is applied the mesh lines up with the view.
	        rvertices[i] = ViewRotation * vertices[i];
			rvertices[i] = invRotation * rvertices[i];
        }
		mesh.vertices = rvertices;
    }
}
