/*
 * Drives touch aiming from FixedUpdate as a four-state machine. A game touch that lands on the
 * horizontal plane through Position within activationArea of it shows an arrow instance and enters
 * InTouch, where dragging changes the arrow length; any other game touch enters MoveCamera and
 * orbits the camera around the ball. Releasing reports the direction opposite to the drag vector,
 * with the length divided by maxLength, to directionResultAction. Awake disables the component,
 * and UpdatePower must be assigned before the first aim because OnTouch calls it unconditionally.
 */
using UnityEngine;
using System;

public class InputDirectionViewer: MonoBehaviour
{
	private Vector3 lastDirectionResult = Vector3.zero;
	private float lastLengthResult = 0;
	//Target instance to aim
	private GameObject ballTarget;
	[SerializeField]
	private bool stretch = true;

	[SerializeField]
	private float displaceFromPosition = 5f;

	//Origin of the distance vector
	[SerializeField]
	Vector3 position = Vector3.zero;

	//Raio que delimita área de ativação da flecha
	[SerializeField]
	private float activationArea = 50f;

	//Objeto instanciado para visualizar a flecha
	[SerializeField]
	private GameObject directionViewer;

	//Função que fornece os resultados
	private Action<Vector3,float> directionResultAction = delegate(Vector3 direction, float length) {
		Debug.Log("Vector: " + direction + "Length: " + length);
	};

	public enum InputState { WaitTouch, InTouch, MoveCamera, ReleaseTouch };
	private InputState state = InputState.WaitTouch;//enum

	//Sensibilidades
	[SerializeField]
	float sensibility = 0.1f;
	[SerializeField]
	float maxLength = 7f;//Need tweak
	[SerializeField]
	float rotationSensibility = 0.05f;

	[SerializeField]
	private float rotationMaxLimitDeg = 60f;
	[SerializeField]
	private float rotationMinLimitDeg = 10f;
	/// <summary>
	/// Used twice: as a multiplier on camera drag speed and as the bound, in degrees, on the
	/// accumulated camera rotation per axis, counted from the camera pose at OnEnable.
	/// </summary>
	private float rotationLimitFactor = 1;

	public Action<float> UpdatePower;

	private GameObject directionViewerInstance;

	public float distFromGround = 5f;

	private SimpleBlendshape arrow;
	private Camera currentCamera;

	private float currentCameraRotationX = 0;
	private float currentCameraRotationY = 0;

	/// <summary>
	/// Only the Position setter moves this plane; until it is called the plane passes through the
	/// world origin.
	/// </summary>
	private Plane plane = new Plane(Vector3.up, Vector3.zero);

	public SimpleBlendshape Arrow{ get {return arrow;} }
	public float MaxLength{ get { return maxLength; } }

	private Vector3 distanceVector;
	private Vector3 inputPosPrev;

	private readonly Vector3 up = Vector3.up;

	public float RotationFactor
	{
		get{return rotationLimitFactor;}
		set{
			rotationLimitFactor = value;
			}
	}

	public InputState State{ get {return state;} }
	public float ArrowLengthFactor{ set {arrow.SetLength(value);} }
	public float ArrowLength { get {return arrow.Length;} }
	public float MaxArrowLength { get {return arrow.MaxArrowLength;} }
	public float RotationMaxLimitDeg { get{return rotationMaxLimitDeg;} }
	public float RotationMinLimitDeg { get{return rotationMinLimitDeg;} }

	public Vector3 Position
	{
		get{return position;}
		set{position = value; this.plane.SetNormalAndPosition(Vector3.up, position);}
	}

	public Action<Vector3, float> ResultDirectionAction
	{
		set{directionResultAction = value;}
	}

	public GameObject DirectionViewer
	{
		set{ directionViewer = value; }
	}
	public event Action Touched;

	// Use this for initialization
	private void Awake ()
	{
		// The arrow instance is created from directionViewer here, so that prefab has to be set
		// before Awake; the DirectionViewer setter does not affect the instance made here.
		enabled = false;
		//Instantiate direction viewer.
		directionViewerInstance = GameObject.Instantiate(directionViewer) as GameObject;
		arrow = directionViewerInstance.GetComponent<SimpleBlendshape>();
		this.InstanceSetActive(false);

		GameObject stadiumObj = MatchResourcesManager.Instance.GetObjectByID("Stadium");
		Stadium stadiumComp = stadiumObj.GetComponent<Stadium>();
		MatchResourcesManager.Instance.ReleaseObject(stadiumObj);
		// Top face of the ground's box collider: ground y plus collider center y plus half its
		// height, e.g. 0 + 0 + 2/2 = 1. Transform scale is not applied.
		this.floorY = stadiumComp.ground.transform.position.y + ((BoxCollider)stadiumComp.ground.collider).center.y + ((BoxCollider)stadiumComp.ground.collider).size.y/2f; 
	}
	
	private void RotateAround(Vector3 iAxis, float iMainRotation, ref float iCurrentCameraRotation)
    {
        // Clamps the step so the accumulated rotation stays within plus or minus
        // rotationLimitFactor: with factor 1, current 0.8 and a requested 0.5, the allowed maximum
        // is 0.2, so the camera turns 0.2 and the total reaches 1.
        float iRotClampedMin = Mathf.Clamp (-rotationLimitFactor-iCurrentCameraRotation, -rotationLimitFactor, 0);
        float iRotClampedMax = Mathf.Clamp (rotationLimitFactor-iCurrentCameraRotation, 0, rotationLimitFactor);
        iMainRotation = Mathf.Clamp(iMainRotation,iRotClampedMin,iRotClampedMax);
        iCurrentCameraRotation += iMainRotation;
        currentCamera.transform.RotateAround (ballTarget.transform.position, iAxis, iMainRotation);
    }
	
	//Responsável por setar o estado dos controles e:
	//  Mover a câmera de escolha de prteção
	private void OnMoveCamera()
	{
		if(InputFilter.GetInstance().DetectClick())
		{
			float newRotationX = Input.touches[0].deltaPosition.x * rotationSensibility * rotationLimitFactor;
			float newRotationY = Input.touches[0].deltaPosition.y * rotationSensibility * rotationLimitFactor;

			// Yaw is applied before the floor check below, so it still happens when a downward
			// pitch step is skipped because the camera is under floorY + distFromGround.
			RotateAround (up, newRotationX, ref currentCameraRotationX);
            //Impedir que a câmera chegue abaixo do chão.
            if(newRotationY < 0 && currentCamera.transform.position.y < this.floorY + this.distFromGround){
                return;
            }
             RotateAround (currentCamera.transform.right, newRotationY, ref currentCameraRotationY);
		}
		else
			state = InputState.WaitTouch;
	}

	public bool InstanceActiveself
	{
		get{return directionViewerInstance != null ? directionViewerInstance.activeSelf : false;}
	}

	public void InstanceSetActive(bool iActiveState)
	{
		if(directionViewerInstance != null)
			directionViewerInstance.SetActive(iActiveState);
	}

	private void OnWaitTouch()
	{
		if(InputFilter.GetInstance().DetectClick())
		{
			bool positionateOk = false;
			
			// If the ray misses the plane, distanceVector keeps its previous value and
			// positionateOk is false, so the camera branch is taken.
			positionateOk = DistanceVector(Input.GetTouch(0).position);

			prevDist = distanceVector.magnitude;

			if(positionateOk && prevDist < activationArea)
			{
				InstanceSetActive(positionateOk);
				
				// Resets the drag accumulator, while the first arrow length comes from the raw
				// touch distance instead.
				val = 0;
				PositionateViewer(distanceVector, GetClampedLen(prevDist));
				state = InputState.InTouch;
				
				inputPosPrev = Input.GetTouch(0).position;

				this.OnTouch();
				if(Touched != null)
					Touched();
			}
			else
			{
				state = InputState.MoveCamera;
				OnMoveCamera();
			}
		}
	}

	public void PositionateViewer(Vector3 direction, float length)
	{
		// E.g. maxLength 7 and length 3.5 give a blend of 0.5. The arrow faces against direction
		// and sits displaceFromPosition units from position along that facing.
		float factor = length/maxLength;
		arrow.BlendValue = factor;
		directionViewerInstance.transform.forward = -direction;

		//Na verdade o componente deve ser colocado em relação ao mundo que a camera esta vendo.
		directionViewerInstance.transform.position = position + directionViewerInstance.transform.forward * (displaceFromPosition);
	}

	private void ScreenToXZPlane(ref Vector3 screen)
	{
		screen.z = screen.y;
		screen.y = 0;
	}

	private bool DistanceVector(Vector3 screenPosition)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		float rayDist;
		bool inPlane = plane.Raycast(ray, out rayDist);
		this.distanceVector = inPlane ? ray.GetPoint(rayDist) - position : this.distanceVector;
		return inPlane;
	}
	
	//Para que o alcance máximo sejá limitado tanto na física quanto na flecha de controle
	private float GetClampedLen(float currDist)
	{
		// Remaps [minDist, maxLength] onto [0, maxLength], kept at least 0.01: with minDist 0.25
		// and maxLength 7, a distance of 3.625 gives 7 × 3.375 / 6.75 = 3.5. This local val hides
		// the field.
		float val = maxLength * ((currDist-minDist)/(maxLength-minDist));
		return Mathf.Clamp(val, 0.01f, maxLength);
	}
	
	//Calculo do vetor direção.
	private void SettingViewer(Vector3 screenPosition)
	{
		//Não passar a posição livre da tela, posição clampada.
		if(DistanceVector(inputPosPrev))
		{
			// The ray used the position stored on the previous call, and the current one is stored
			// only at the end, so the arrow trails the finger by one call. val grows by the change
			// in distance times sensibility, e.g. 10 units outward at 0.1 adds 1.
			float currDist = distanceVector.magnitude;	
			val += (currDist - prevDist) * sensibility;
			// With stretch on, val stays in [minDist, maxLength]; with it off both bounds are
			// maxLength, so the arrow is always full length.
			val = Mathf.Clamp(val, stretch ? minDist : maxLength, maxLength);//Limits the growing
			lastLengthResult = GetClampedLen(val);
			prevDist = currDist;
			PositionateViewer(distanceVector.normalized, lastLengthResult);
		}
		inputPosPrev = screenPosition;
	}
	
	private void OnTouch()
	{
		if(!InputFilter.GetInstance().DetectClick())
		{
			state = InputState.ReleaseTouch;
			OnReleaseTouch();
		}
		else
		{
			SettingViewer(Input.GetTouch(0).position);
		}
			
		// Sent on every InTouch step, the release step included; lastLengthResult never exceeds
		// maxLength, so the value is at most 1.
		UpdatePower(lastLengthResult/maxLength);
	}

	private float floorY;
	private float val;
	
	private void OnReleaseTouch()
	{
		// Points from the touch back through position, opposite to the drag.
		lastDirectionResult = -distanceVector.normalized;
		directionResultAction(lastDirectionResult, lastLengthResult/maxLength);

		InstanceSetActive(false);

		state = InputState.WaitTouch;
	}

	float prevDist;

	public float minDist = 0.25f;

	private void FixedUpdate ()
	{
		switch(state)
		{
		case InputState.WaitTouch:
			OnWaitTouch();	
			break;
		case InputState.InTouch:
			OnTouch();
			break;
		case InputState.MoveCamera:
			OnMoveCamera();
			break;
		case InputState.ReleaseTouch:
			OnReleaseTouch();
			break;
		}
	}

	/// <summary>
	/// Destroys the arrow instance and drops the prefab, power callback and ball references.
	/// </summary>
	void Destroy()
	{
		GameObject.Destroy(directionViewerInstance);
		directionViewer = null;
		UpdatePower = null;
		ballTarget = null;
	}

	void OnDisable(){
		// Abandons any aim in progress without reporting a result.
		this.state = InputState.WaitTouch;
	}

	void OnEnable(){
		this.currentCamera = Camera.main;
		// Resetting the accumulators makes the rotation limits relative to the camera pose at
		// enable time.
		this.currentCameraRotationX = 0;
		this.currentCameraRotationY = 0;

		this.ballTarget = MatchResourcesManager.Instance.GetObjectByID("Ball");
		// The ball is released right away, but its reference is kept as the orbit pivot.
		MatchResourcesManager.Instance.ReleaseObject(ballTarget);
	}
}
