using UnityEngine;

public class ObjectRotationAndOffset : MonoBehaviour {
    public Transform    objectToRotate;
    public Vector3      rotationSpeed;

    public Material     materialToOffset;
    public Vector2      offsetDelta;

	// Use this for initialization
	void Start () {
        // Start overwrites the inspector value, so the texture only scrolls if offsetDelta is set
        // after Start.
        offsetDelta = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
        // Rotation is applied per frame, so the spin rate depends on frame rate.
        objectToRotate.Rotate(rotationSpeed);
        materialToOffset.mainTextureOffset += offsetDelta;
	}
}
