/*
 * Feeds a skinned mesh's material with eye and light positions in its root bone's space and, when
 * Shadows is on, with ShadingCenter's shadow plane height, world light position and shadow
 * opacity. Start caches the renderer, its root bone and its starting local bounds; the visibility
 * callbacks toggle enabled. Before each render, ProjectMeshBounds casts the cached box's corners
 * from the main light onto the shadow plane and widens the renderer's local bounds to cover the
 * mesh and its shadow.
 */
using UnityEngine;
public class SkinnedMeshShading : BaseMeshShading
{
	private const string localEyePositionUniform = "localEyePosition";
	private const string localLightPositionUniform = "localLightPosition";
	private const string planeYUniform = "planeY";
	private const string lightPositionUniform = "lightPosition";
	private SkinnedMeshRenderer originalSkinnedMeshRenderer;
	private Mesh originalStaticMesh;
	private Transform rootTransform;
	private Vector3[] sides = new Vector3[8];
	private Bounds originalBounds;		
	private Vector4 lightPosition;
	public bool Shadows = true;
	
	// Light position in the root bone space.
	private Vector4 localLightPosition = Vector4.zero;
	
	// Eye position in the root bone space.
	private Vector4 localEyePosition = Vector4.zero;
	
	private Vector3[] meshBB = new Vector3[8];
	private Vector3[] meshBBProjection = new Vector3[8];
	private Vector3 transformPlanePoint = Vector3.zero;
	private Bounds shadowBounds = new Bounds(Vector3.zero, Vector3.one);			

	private void Start ()
	{						
		// Sign patterns for the eight box corners; corner i is the bounds center plus the extents
		// scaled by sides[i].
		sides[0] = new Vector3(1, 1, 1);	
		sides[1] = new Vector3(-1, 1, 1);	
		sides[2] = new Vector3(1, 1, -1);	
		sides[3] = new Vector3(-1, 1, -1);	
		sides[4] = new Vector3(1, -1, 1);	
		sides[5] = new Vector3(-1, -1, 1);	
		sides[6] = new Vector3(1, -1, -1);	
		sides[7] = new Vector3(-1, -1, -1);	

		// Cached once so every projection starts from the mesh's own box, not from the widened box
		// written back later, which would otherwise keep growing.
		originalBounds = (gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).localBounds;
		originalSkinnedMeshRenderer = gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer;
		rootTransform = (gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer).rootBone;

		enabled = false;

		// Reading renderer.material gives this renderer its own material instance, so the values
		// set below stay off objects sharing the material.
		materialInstance = transform.renderer.material;
	}

	private void OnBecameVisible()
	{
		enabled = true;
	}

	private void OnBecameInvisible()
	{
		enabled = false;
	}

	private void OnWillRenderObject()
	{
		if (ShadingCenter.Instance.currentCamera == null) return;
		if (ShadingCenter.Instance.mainLight == null) return;
		
		localLightPosition = rootTransform.InverseTransformPoint(ShadingCenter.Instance.mainLight.position);
		localEyePosition = rootTransform.InverseTransformPoint(ShadingCenter.Instance.currentCamera.position);

		materialInstance.SetVector (localEyePositionUniform, localEyePosition);		
		materialInstance.SetVector (localLightPositionUniform, localLightPosition);

		if (Shadows) 
		{			
			materialInstance.SetFloat("planeY", ShadingCenter.Instance.shadowPlaneY);						
			lightPosition.x = ShadingCenter.Instance.mainLight.position.x;
			lightPosition.y = ShadingCenter.Instance.mainLight.position.y;
			lightPosition.z = ShadingCenter.Instance.mainLight.position.z;
			materialInstance.SetVector ("lightPosition", lightPosition);
			materialInstance.SetFloat("shadowOpacity", ShadingCenter.Instance.ShadowOpacity);
			ProjectMeshBounds();
		
		}
	}

	private Vector3 projectVertexOnPlane(Vector3 vertex, Vector3 planePoint, Vector3 planeNormal, Vector3 lightVector, float lightPlaneRatio)
	{		
		// Plane distance over the light/normal dot is the signed step along lightVector to the
		// plane. Example: dot -0.5, vertex 2 above the plane gives 2 / -0.5 = -4, so it moves 4
		// units along lightVector and drops 2 onto the plane. Vertices below the plane give a
		// positive step that Min clamps to 0, leaving them in place.
		float distanceFromPlane = Vector3.Dot(vertex - planePoint, planeNormal) / lightPlaneRatio;
			
		distanceFromPlane = Mathf.Min(distanceFromPlane, 0);
		vertex -= lightVector * distanceFromPlane;

		return vertex;
	}

	private void ProjectMeshBounds()
	{				
		Vector3 lightVector = rootTransform.InverseTransformDirection((transform.position - ShadingCenter.Instance.mainLight.position).normalized);
		Vector3 planeNormal = rootTransform.InverseTransformDirection(Vector3.up);
		
		transformPlanePoint.x = transform.position.x;
		transformPlanePoint.y = ShadingCenter.Instance.shadowPlaneY;
		transformPlanePoint.z = transform.position.z;
			
		Vector3 planePoint = rootTransform.InverseTransformPoint(transformPlanePoint);
		
		float lightPlaneRatio = Vector3.Dot(lightVector, planeNormal);
		
		// Both projected and original corners feed min and max, so the box spans the mesh and its
		// shadow.
		Vector3 min = Vector3.one * float.MaxValue;
		Vector3 max = Vector3.one * float.MinValue;
		
		for (int i = 0; i < 8; i++)
		{
			meshBB[i] = originalBounds.center + Vector3.Scale(originalBounds.extents, sides[i]);
			meshBBProjection[i] = projectVertexOnPlane(meshBB[i], planePoint, planeNormal, lightVector, lightPlaneRatio);
			
			min = Vector3.Min(min,  meshBBProjection[i]);
			max = Vector3.Max(max, meshBBProjection[i]);
			
			min = Vector3.Min(min, meshBB[i]);
			max = Vector3.Max(max, meshBB[i]);
		}

		shadowBounds.center = (max + min) * 0.5f;
		shadowBounds.size = max - min;				

		// Local bounds drive culling, so the renderer stays drawn while only its shadow is in
		// view.
		originalSkinnedMeshRenderer.localBounds = shadowBounds;		
	}

}
