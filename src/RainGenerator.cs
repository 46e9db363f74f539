/*
 * Builds and animates a rain effect around a camera. PrepareRain creates batched quad layers for
 * ground ripples and falling streaks, a flash quad attached to the camera and a looping audio
 * source, and Rain switches all of them, plus this component's Update, on or off. Update steps the
 * ripple sprite frames and scatters ripple layers near the camera, slides streak layers along
 * -direction and wraps them back, and fades periodic thunder flashes. The camera, materials and
 * clips must be assigned before Init, and Rain used only after Init, since it walks the objects
 * PrepareRain creates.
 */
using UnityEngine;
using Utils;

public class RainGenerator : MonoBehaviour {
    /// <summary>
    /// Disabling this component as well stops Update, so no animation or thunder runs while the
    /// rain is hidden.
    /// </summary>
    public void Rain(bool iOnOff) {
        for (int i = 0; i < ripples.Length; i++) {
            ripples[i].renderer.enabled = iOnOff;
        }
        for (int i = 0; i < strikes.Length; i++) {
            strikes[i].renderer.enabled = iOnOff;
        }
        thunderQuad.renderer.enabled = iOnOff;
        audioSource.enabled = iOnOff;
		this.enabled = iOnOff;

		ShadingCenter.Instance.ShadowOpacity = iOnOff ? 0.1f : 0.5f;
    }

    /// <summary>
    /// Off from the start because Update needs the objects built by PrepareRain.
    /// </summary>
    private void Awake() {
        this.enabled = false;
    }

    /// <summary>
    /// Reads nRipplesLayers, nSplash, nStrikesLayers and nStrikes at this point, so intensity
    /// changes made later need DestroyRain and Init to take effect.
    /// </summary>
    private void PrepareRain() {
        ripples = new Transform[nRipplesLayers];
        strikes = new Transform[nStrikesLayers];
        inverseNRippleSprites = 1.0f / nRippleSprites;

        // Normalizing keeps the per-frame streak step and the wrap distances in world units; the
        // default (1,1,1) becomes about (0.577,0.577,0.577).
        direction = direction.normalized;
        
        audioSource = (AudioSource)transform.gameObject.AddComponent("AudioSource");
        audioSource.loop = true;
        audioSource.clip = rainLoop;
        audioSource.volume = 0.5f;
        audioSource.Play();

        transform.position = currentCamera.position;

        // Each ripple layer merges nSplash flat quads into one mesh, spread at random over
        // ±rainRange (±20) on x and z, 0.005 above the layer's origin and scaled 0.1 to 0.3; the
        // default 64 quads give 256 vertices.
        for (int i = 0; i < nRipplesLayers; i++) {
            GameObject gO = new GameObject();
            gO.name = "Rain Ripples Layer " + i;
            gO.transform.gameObject.AddComponent<MeshFilter>();
            gO.transform.gameObject.AddComponent<MeshRenderer>();
            CombineInstance[] combineInstances = new CombineInstance[nSplash];
            for (int b = 0; b < nSplash; b++) {
                Mesh rainPlane = CreatePlaneMesh();
                combineInstances[b].mesh = rainPlane;
                Matrix4x4 m1 = Matrix4x4.TRS(new Vector3(Random.Range(-rainRange, rainRange), planeYOffset, Random.Range(-rainRange, rainRange)),
                                             Quaternion.identity,
                                             Vector3.one * Random.Range(ripplesMinSize, ripplesMaxSize));
                combineInstances[b].transform = m1;
            }
            gO.transform.gameObject.GetComponent<MeshFilter>().mesh = new Mesh();
            gO.transform.gameObject.GetComponent<MeshFilter>().mesh.CombineMeshes(combineInstances);

            gO.transform.renderer.material = ripplesMaterial;
            RenderQueue rq = gO.AddComponent<RenderQueue>();
            rq.renderQueue = renderQueueForRain;
            rq.ApplyRenderQueue();
            // Scaling the texture to one sixth of its width shows one cell of a six-cell sprite
            // strip, and Update chooses the cell through the x offset.
            gO.transform.renderer.material.mainTextureScale = new Vector2(inverseNRippleSprites, 1);
            gO.transform.renderer.material.mainTextureOffset = new Vector2(inverseNRippleSprites, 0);
            ripples[i] = gO.transform;                        
        }

        // The -90° x rotation stands streak quads upright, so their 0.5 to 3 length (local z) runs
        // vertically, with a random yaw and a 0.1 width, inside a ±20 cube.
        for (int i = 0; i < nStrikesLayers; i++) {
            GameObject gO = new GameObject();
            gO.name = "Rain Strikes Layer " + i;
            gO.transform.gameObject.AddComponent<MeshFilter>();
            gO.transform.gameObject.AddComponent<MeshRenderer>();
            CombineInstance[] combineInstances = new CombineInstance[nStrikes];
            for (int b = 0; b < nStrikes; b++) {
                Mesh rainPlane = CreatePlaneMesh();
                combineInstances[b].mesh = rainPlane;
                
                Matrix4x4 m1 = Matrix4x4.TRS(new Vector3(Random.Range(-rainRange, rainRange), Random.Range(-rainRange, rainRange), Random.Range(-rainRange, rainRange)),
                                             Quaternion.Euler(new Vector3(-90.0f, Random.Range(0.0f, 360.0f), 0)),
                                             new Vector3(strikesWidth, 1f, Random.Range(strikesMinLength, strikesMaxLength)));
                combineInstances[b].transform = m1;
            }
            gO.transform.gameObject.GetComponent<MeshFilter>().mesh = new Mesh();
            gO.transform.gameObject.GetComponent<MeshFilter>().mesh.CombineMeshes(combineInstances);
            
            gO.transform.renderer.material = streaksMaterial;
            RenderQueue rq = gO.AddComponent<RenderQueue>();
            rq.renderQueue = renderQueueForRain;
            rq.ApplyRenderQueue();
            // Staggers the layers rainRange apart along direction; with 3 layers and direction
            // (0,1,0) they start at heights 0, 20 and 40, so they wrap at different times.
            gO.transform.position += direction * rainRange * i;
            strikes[i] = gO.transform;
        }

        // The flash quad is a child of the camera one unit ahead of it and starts hidden with
        // alpha 0; Thunderstruck drives its alpha.
        thunderQuad = new GameObject();
        thunderQuad.name = "Rain Thunder";	
        thunderQuad.transform.parent = currentCamera;
        thunderQuad.transform.gameObject.AddComponent<MeshFilter>();
        thunderQuad.transform.gameObject.AddComponent<MeshRenderer>();
        thunderQuad.transform.localPosition = Vector3.forward * 1;
        thunderQuad.transform.localRotation = Quaternion.Euler(Vector3.one * -90);
        thunderQuad.transform.localScale = Vector3.one + Vector3.right;

        thunderQuad.transform.gameObject.GetComponent<MeshFilter>().mesh = CreatePlaneMesh();
        thunderQuad.transform.renderer.material = thunderFlashMaterial;
        RenderQueue trq = thunderQuad.AddComponent<RenderQueue>();
        trq.renderQueue = renderQueueForRain;
        trq.ApplyRenderQueue();
        thunderQuad.transform.renderer.material.SetVector("_Color", new Vector4(1.0f, 1.0f, 1.0f, 0.0f));
        thunderQuad.transform.renderer.enabled = false;
        
        initialized = true;
    }

    /// <summary>
    /// Destroys everything PrepareRain made and clears the flag, so a later Init builds it all
    /// again.
    /// </summary>
    private void DestroyRain() {
        if (initialized) {
            for (int i = 0; i < ripples.Length; i++) {
                Destroy(ripples[i].gameObject);
            }
            for (int i = 0; i < strikes.Length; i++) {
                Destroy(strikes[i].gameObject);
            }
            Destroy(thunderQuad);
            Destroy(audioSource);
            initialized = false;
        }
    }

    public void Init() {
        if (!initialized) {
            PrepareRain();
            Rain(false);
        }
    }

    /// <summary>
    /// Returns a 2×2 quad in the local XZ plane, centered on the origin, with UVs from 0 to 1 and
    /// two triangles; each call allocates a new Mesh.
    /// </summary>
    private Mesh CreatePlaneMesh() {
        Mesh mesh = new Mesh();

        Vector3[] vertices = new Vector3[]{
					new Vector3(1.0f, 0, 1.0f),
					new Vector3(1.0f, 0, -1.0f),
					new Vector3(-1.0f, 0, 1.0f),
					new Vector3(-1.0f, 0, -1.0f)
				};

        Vector2[] uv = new Vector2[]{
					new Vector2(1,1),
					new Vector2(1,0),
					new Vector2(0,1),
					new Vector2(0,0)
				};

        int[] triangles = new int[]{
					0,1,2,  //back
					2,1,3
				};

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;

        return mesh;
    }

    /// <summary>
    /// time starts at 0 and only a negative value fires, so the first flash comes on the second
    /// Update and then one every thunderInterval (10) seconds. A flash sets alpha to 1 and plays
    /// the clip at this object's position; alpha then shrinks by 0.9 per frame, to about 0.35 after
    /// 10 frames.
    /// </summary>
    private void Thunderstruck() {
        if (time < 0) {
            AudioSource.PlayClipAtPoint(thunderClip, this.transform.position);
            thunderOpacity = 1.0f;
            time = thunderInterval;
        }
        time -= Time.deltaTime;
        thunderOpacity *= decreaseFactor;
        thunderQuad.transform.renderer.material.SetVector("_Color", new Vector4(1.0f, 1.0f, 1.0f, thunderOpacity));
    }

    private void Update() {
        Thunderstruck();
        
        frameCounter++;
        for (int i = 0; i < nRipplesLayers; i++) {
            // frameCounter >> 2 moves the animation on every 4 frames. Layers are offset by 6 frames
            // within a 6×layers cycle. Example with 2 layers: layer 1 starts at frame 6.
            int frame = ((frameCounter >> 2) + nRippleSprites * i) % (nRippleSprites * nRipplesLayers);
            // Flattened to the ground plane so offsets stay horizontal when the camera tilts; a
            // camera looking straight down normalizes a zero vector, which leaves no offset.
            Vector3 cameraForward = currentCamera.forward;
            cameraForward.y = 0;
            cameraForward.Normalize();
            billboardOffsetting.x = inverseNRippleSprites * frame;
            billboardOffsetting.y = 0;
            ripples[i].renderer.material.mainTextureOffset = billboardOffsetting;
            // Frames 6 and up (6 to 11 with two layers) form the second half of a layer's cycle.
            // On every Update in that span the layer moves to a random spot within
            // ±ripplesRandomizePosition (default 5) of the camera on x and z, then
            // offsetRipplesFromCameraPosition (default 18) ahead along the flattened forward,
            // keeping its height.
            if (frame >= nRippleSprites) {
                ripplesPositioning.x = currentCamera.position.x + Random.Range(-ripplesRandomizePosition, ripplesRandomizePosition);
                ripplesPositioning.y = ripples[i].position.y;
                ripplesPositioning.z = currentCamera.position.z + Random.Range(-ripplesRandomizePosition, ripplesRandomizePosition);
                ripples[i].position = ripplesPositioning + cameraForward * offsetRipplesFromCameraPosition;
            }
        }

        for (int i = 0; i < nStrikesLayers; i++) {
            Vector3 cameraForward = currentCamera.forward;
            cameraForward.y = 0;
            cameraForward.Normalize();
            // Streaks step one unit along -direction per frame, so fall speed follows frame rate.
            // A layer more than rainRange behind the camera along direction jumps to
            // offsetStrikeFromCameraPosition (default 18) ahead horizontally and 40 along
            // direction; with direction (0,1,0) it falls until it is 20 below the camera, then
            // reappears 40 above.
            strikes[i].transform.position = strikes[i].transform.position - direction * 1;
            if (Vector3.Dot(strikes[i].transform.position - currentCamera.position, direction) < -rainRange) {
                strikes[i].transform.position = currentCamera.position + cameraForward * offsetStrikeFromCameraPosition + direction * rainRange * 2;
                strikes[i].transform.up = -direction;
            }
        }
    }

    private readonly Vector3 minDirection = new Vector3(0, 1, 0);
    private readonly Vector3 maxDirection = new Vector3(0, 1, 0);
    /// <summary>
    /// Mathf.Lerp clamps value to [0,1] and the casts truncate: 0.4 gives 838 streaks and 419
    /// splashes per layer and 2 layers of each kind, because Lerp(2,4,0.4) is 2.8. Both direction
    /// ends are (0,1,0), so direction becomes straight up for any value.
    /// </summary>
    public float SetIntensity {
        set {
            nStrikes = (int)Mathf.Lerp(minStrike, maxStrike, value);
            nSplash = (int)Mathf.Lerp(minSplash, maxSplash, value);
            nStrikesLayers = (int)Mathf.Lerp(minLayer, maxLayer, value);
            nRipplesLayers = nStrikesLayers;
            direction = Vector3.Lerp(minDirection, maxDirection, value);
        }
    }
    
    private const string colorUniform = "_Color";
    private const float rainIntensity = 1f;
	private const float rainRange = 20;
    private const float rainSpeed = 1f;

    private const float strikesWidth = 0.1f;
    private const float strikesMinLength = 0.5f;
    private const float strikesMaxLength = 3f;
    private const float ripplesMinSize = 0.1f;
    private const float ripplesMaxSize = 0.3f;
    private const float planeYOffset = 0.005f;
    private const int rippleSpriteFramesDuration = 4;
    private const int nRippleSprites = 6;

    private const float minStrike = 32.0f;
    private const float maxStrike = 2048.0f;
    private const float minSplash = 16.0f;
    private const float maxSplash = 1024.0f;
    private const float minLayer = 2.0f;
    private const float maxLayer = 4.0f;
    private const float decreaseFactor = 0.9f;
    
    private readonly Vector3[] vertices = new Vector3[]{
					new Vector3(1.0f, 0, 1.0f),
					new Vector3(1.0f, 0, -1.0f),
					new Vector3(-1.0f, 0, 1.0f),
					new Vector3(-1.0f, 0, -1.0f)
				};

    private readonly Vector2[] uv = new Vector2[]{
					new Vector2(1,1),
					new Vector2(1,0),
					new Vector2(0,1),
					new Vector2(0,0)
				};

    private readonly int[] triangles = new int[]{
					0,1,2,  //back
					2,1,3
				};
    
    private Transform currentCamera;
    private Material ripplesMaterial;
    private Material streaksMaterial;
    private Material thunderFlashMaterial;
    private AudioClip rainLoop;
    private AudioClip thunderClip;

    /// <summary>
    /// Rain moves along -direction; PrepareRain normalizes this default.
    /// </summary>
    private Vector3 direction = new Vector3(1,1,1);
    private int nStrikesLayers = 3;
    private int nStrikes = 128;
    private int nRipplesLayers = 2;
    private int nSplash = 64;
    public float ripplesRandomizePosition = 5f;
    public float offsetRipplesFromCameraPosition = 18.0f;
    public float offsetStrikeFromCameraPosition = 18.0f;
    public int renderQueueForRain = 999999;

    /// <summary>
    /// Flash alpha, reset to 1 on each thunder and multiplied by decreaseFactor every Update.
    /// </summary>
    public float thunderOpacity;
    public float thunderInterval = 10.0f;

    private bool initialized;
    private float inverseNRippleSprites;
    private Transform[] ripples;
    private Transform[] strikes;
    private GameObject thunderQuad;
    private AudioSource audioSource;
    private int frameCounter;
    private Vector2 billboardOffsetting;
    private Vector3 ripplesPositioning;
    private float time;
    
    public Transform CurrentCamera {
        set {
            currentCamera = value;
        }
    }
    public Material RipplesMaterial {
        set {
            ripplesMaterial = value;
        }
    }
    public Material StreaksMaterial {
        set {
            streaksMaterial = value;
        }
    }
    public Material ThunderFlashMaterial {
        set {
            thunderFlashMaterial = value;
        }
    }
    public AudioClip RainLoop {
        set {
            rainLoop = value;
        }
    }
    public AudioClip ThunderClip {
        set {
            thunderClip = value;
        }
    }
}
