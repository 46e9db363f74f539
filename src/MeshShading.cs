/*
 * Feeds per-object lighting data into shader materials just before each render, and for
 * PolygonalShadow also widens the object's bounds so its planar shadow stays inside them. Both
 * MeshShading and PolygonalShadow read the camera, main light, shadow plane height and opacity
 * from the ShadingCenter singleton in OnWillRenderObject. They convert positions into the object's
 * local space and push them as shader uniforms. PolygonalShadow then projects its cached bounding
 * box along the light direction onto the horizontal plane at shadowPlaneY. It writes the enlarged
 * box back to the mesh or the skinned renderer.
 */
using UnityEngine;

#region Mesh Shading

public class BaseMeshShading : MonoBehaviour
{
	/// <summary>
	/// Material whose uniforms are written; MeshShading fills it in Start, and SetMaterialInstance
	/// can replace it.
	/// </summary>
	protected Material materialInstance;

	public void SetMaterialInstance(Material matInstance)
	{
		materialInstance = matInstance;
	}
}

public class MeshShading : BaseMeshShading
{

	private const string localEyePositionUniform = "localEyePosition";
	private const string localLightPositionUniform = "localLightPosition";
	private const string planeYUniform = "planeY";
	private const string lightPositionUniform = "lightPosition";
	Vector4 localLightPosition = Vector4.zero;
	Vector4 localEyePosition = Vector4.zero;
	Vector4 lightPosition;

	private void Start()
	{
		// Reading renderer.material gives this renderer its own material instance, so the uniforms
		// below affect only this object. Start overwrites any material passed to
		// SetMaterialInstance before it ran; a call made after Start keeps its material.
		materialInstance = transform.renderer.material;
	}

	void OnWillRenderObject()
	{

		// Runs for each camera about to draw this object. Without both a camera and a light in
		// ShadingCenter nothing is updated, and the material keeps the values from its last
		// update.
		if (ShadingCenter.Instance.currentCamera == null || ShadingCenter.Instance.mainLight == null)
			return;

		
		// The Vector3-to-Vector4 conversion leaves w at 0.
		localLightPosition = (Vector4)transform.InverseTransformPoint(ShadingCenter.Instance.mainLight.position);
		localEyePosition = (Vector4)transform.InverseTransformPoint(ShadingCenter.Instance.currentCamera.position);

		
		materialInstance.SetVector(localEyePositionUniform, localEyePosition);
		materialInstance.SetVector(localLightPositionUniform, localLightPosition);
		materialInstance.SetFloat(planeYUniform, ShadingCenter.Instance.shadowPlaneY);
		
		// Only x, y and z are copied, so w of this world-space position stays at its default of 0.
		lightPosition.x = ShadingCenter.Instance.mainLight.position.x;
		lightPosition.y = ShadingCenter.Instance.mainLight.position.y;
		lightPosition.z = ShadingCenter.Instance.mainLight.position.z;

		materialInstance.SetVector(lightPositionUniform, lightPosition);

		materialInstance.SetFloat("shadowOpacity", ShadingCenter.Instance.ShadowOpacity);

	}
}
#endregion

#region Polygonal Shadows

public class PolygonalShadow : MonoBehaviour
{

	/// <summary>
	/// Selects which of originalSkinnedMeshRenderer or originalStaticMesh receives the recomputed
	/// bounds.
	/// </summary>
	private bool skinned = false;

	private SkinnedMeshRenderer originalSkinnedMeshRenderer;
	private Mesh originalStaticMesh;
	
	/// <summary>
	/// Space for the bounds and the light data: the skinned renderer's root bone, or this transform
	/// for a static mesh.
	/// </summary>
	private Transform rootTransform;

	/// <summary>
	/// Cached once in Start, so each frame projects the unmodified box rather than the one written
	/// on the previous frame.
	/// </summary>
	private Bounds originalBounds;

	private Vector4 lightPosition;
	
	/// <summary>
	/// Signs of the eight box corners; corner i is the center plus the extents scaled
	/// component-wise by sides[i].
	/// </summary>
	private Vector3[] sides = new Vector3[8];

	Vector4 localLightPosition = Vector4.zero;
	Vector4 localEyePosition = Vector4.zero;
	
	private Vector3[] meshBB = new Vector3[8];
	private Vector3[] meshBBProjection = new Vector3[8];
	
	private Vector3 transformPlanePoint = Vector3.zero;


	Bounds shadowBounds = new Bounds(Vector3.zero, Vector3.one);

	private void Start()
	{
		sides[0] = new Vector3(1, 1, 1);
		sides[1] = new Vector3(-1, 1, 1);
		sides[2] = new Vector3(1, 1, -1);
		sides[3] = new Vector3(-1, 1, -1);
		sides[4] = new Vector3(1, -1, 1);
		sides[5] = new Vector3(-1, -1, 1);
		sides[6] = new Vector3(1, -1, -1);
		sides[7] = new Vector3(-1, -1, -1);

		skinned = transform.gameObject.GetComponent("SkinnedMeshRenderer") != null;

		if (skinned)
		{
			originalBounds = ((SkinnedMeshRenderer)transform.gameObject.GetComponent("SkinnedMeshRenderer")).localBounds;
			originalSkinnedMeshRenderer = (SkinnedMeshRenderer)transform.gameObject.GetComponent("SkinnedMeshRenderer");
			rootTransform = ((SkinnedMeshRenderer)transform.gameObject.GetComponent("SkinnedMeshRenderer")).rootBone;
		}
		else
		{
			// MeshFilter.mesh returns this object's own mesh instance, so overwriting its bounds
			// later leaves other objects that use the same mesh asset unchanged.
			originalStaticMesh = ((MeshFilter)transform.gameObject.GetComponent("MeshFilter")).mesh;
			originalBounds = ((MeshFilter)transform.gameObject.GetComponent("MeshFilter")).mesh.bounds;
			rootTransform = transform;
		}
	}

	void OnWillRenderObject()
	{

		if ((ShadingCenter.Instance.currentCamera == null || ShadingCenter.Instance.mainLight == null))
			return;

		// Unlike MeshShading, positions are converted into rootTransform's space.
		localLightPosition = (Vector4)rootTransform.InverseTransformPoint(ShadingCenter.Instance.mainLight.position);
		localEyePosition = (Vector4)rootTransform.InverseTransformPoint(ShadingCenter.Instance.currentCamera.position);


		transform.renderer.material.SetVector("localEyePosition", localEyePosition);
		transform.renderer.material.SetVector("localLightPosition", localLightPosition);
		transform.renderer.material.SetFloat("planeY", ShadingCenter.Instance.shadowPlaneY);
		lightPosition.x = ShadingCenter.Instance.mainLight.position.x;
		lightPosition.y = ShadingCenter.Instance.mainLight.position.y;
		lightPosition.z = ShadingCenter.Instance.mainLight.position.z;
		transform.renderer.material.SetVector("lightPosition", lightPosition);

		transform.renderer.material.SetFloat("shadowOpacity", ShadingCenter.Instance.ShadowOpacity);
		


		// Recomputed on every call because the light, the object and the plane height can all
		// change between frames.
		ProjectMeshBounds();

	}

	/// <summary>
	/// Slides a vertex along lightVector until it meets the plane through planePoint with normal
	/// planeNormal; lightPlaneRatio is the dot of the light direction and the normal. Example:
	/// plane y=0, vertex (0,2,0), light (0,-1,0) gives ratio -1, x = 2 / -1 = -2, and (0,2,0) -
	/// (0,-1,0)*-2 = (0,0,0).
	/// </summary>
	private Vector3 projectVertexOnPlane(Vector3 vertex, Vector3 planePoint, Vector3 planeNormal, Vector3 lightVector, float lightPlaneRatio)
	{

		float x = Vector3.Dot(vertex - planePoint, planeNormal) / lightPlaneRatio;
		// A positive x means the vertex already lies past the plane along the light, so x becomes
		// 0 and the vertex comes back unchanged.
		x = Mathf.Min(x, 0);

		vertex -= lightVector * x;

		return vertex;
	}


	private void ProjectMeshBounds()
	{
		// One direction, from the light to this object's pivot, serves all eight corners.
		Vector3 transformLightVector = rootTransform.InverseTransformDirection((transform.position - ShadingCenter.Instance.mainLight.position).normalized);
		Vector3 transformPlaneNormal = rootTransform.InverseTransformDirection(Vector3.up);
		
		// The plane point sits under or over the object's world x and z at height shadowPlaneY
		// before it goes into local space.
		transformPlanePoint.x = transform.position.x;
		transformPlanePoint.y = ShadingCenter.Instance.shadowPlaneY;
		transformPlanePoint.z = transform.position.z;
		
		Vector3 planePoint = rootTransform.InverseTransformPoint(transformPlanePoint);

		float lightPlaneRatio = Vector3.Dot(transformLightVector, transformPlaneNormal);

		// Starting from the extreme float values lets the first corner set both min and max.
		Vector3 minVal = Vector3.one * float.MaxValue;
		Vector3 maxVal = Vector3.one * float.MinValue;

		for (int i = 0; i < 8; i++)
		{

			meshBB[i] = originalBounds.center + Vector3.Scale(originalBounds.extents, sides[i]);

			meshBBProjection[i] = projectVertexOnPlane(meshBB[i], planePoint, transformPlaneNormal, transformLightVector, lightPlaneRatio);

			minVal = Vector3.Min(minVal, meshBBProjection[i]);
			maxVal = Vector3.Max(maxVal, meshBBProjection[i]);


			// Añadimos los valores de la AABB 
			minVal = Vector3.Min(minVal, meshBB[i]);
			maxVal = Vector3.Max(maxVal, meshBB[i]);			
		}

		// Example: min (-1,0,-1) and max (1,2,3) give center (0,1,1) and size (2,2,4).
		shadowBounds.center = (maxVal + minVal) * 0.5f;
		shadowBounds.size = (maxVal - minVal);

		if (skinned)
		{
			// originalBounds itself is never written, so the box does not keep growing from frame
			// to frame.
			originalSkinnedMeshRenderer.localBounds = shadowBounds;
		}
		else
		{
			originalStaticMesh.bounds = shadowBounds;
		}

	}
}
#endregion
