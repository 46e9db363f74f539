/*
 * Builds an ObjectHandler for this object's transform and wires it to screen rects on the required
 * InputRect. Three rects move or rotate the object, each with a four-key fallback, and three
 * narrow rects feed sliders. Update copies each slider value, scaled by a maximum, into the
 * handler's sensitivities every frame. Enabling, disabling and destroying this component is
 * mirrored onto the InputRect.
 */
using UnityEngine;

[RequireComponent(typeof(InputRect))]
public class ObjectRectController : MonoBehaviour {

    public ObjectHandler cameraHandler;
    private InputRectSlider sensibilityUDSlider, sensibilityLRSlider, sensibilityRotationSlider;
    public Rect moveLR = new Rect(0,0,200,200);
    public Rect rotation = new Rect(824,0,200,200);
    /// <summary>
    /// With x at 0 or 824 and y at 0 or 568, each 200-wide rect sits in a corner of a 1024 by 768
    /// area.
    /// </summary>
    public Rect moveUD = new Rect(824,568,200,200);
    public Rect sensRotation = new Rect(754,0,50,200);
    public Rect sensMoveUD = new Rect(754,568,50,200);
    public Rect sensMoveLR = new Rect(220,0,50,200);
    private float maxUpDownSensibility = 1.0f;
    private float maxRightLeftSensibility = 1.0f;
    private InputRect rectController;

    void Start () {
        cameraHandler = new ObjectHandler(transform);
        sensibilityUDSlider = new InputRectSlider();
        sensibilityLRSlider = new InputRectSlider();
        sensibilityRotationSlider = new InputRectSlider();

        rectController = GetComponent<InputRect>();
        rectController.AddRect(ref moveLR, cameraHandler.HandleTraslationRightLeft, new InputRect.KeyCodeInputRect(KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D));
        rectController.AddRect(ref rotation, cameraHandler.HandleRotation, new InputRect.KeyCodeInputRect(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow));
        rectController.AddRect(ref moveUD, cameraHandler.HandleTraslationUpDown, new InputRect.KeyCodeInputRect(KeyCode.Q, KeyCode.E, KeyCode.Z, KeyCode.X));
        rectController.AddRect(ref sensRotation, sensibilityRotationSlider.HandleMove);
        rectController.AddRect(ref sensMoveUD, sensibilityUDSlider.HandleMove);
        rectController.AddRect(ref sensMoveLR, sensibilityLRSlider.HandleMove);
    }
    
    /// <summary>
    /// Unity calls OnEnable before Start, so the first call finds no InputRect yet.
    /// </summary>
    void OnEnable(){
        if(rectController != null){
            rectController.enabled = true;
        }
    }
    
    void Update () {
        // Rotation sensitivity also uses the up-down maximum.
        cameraHandler.sensibilityRotationHorizontal = maxUpDownSensibility * sensibilityRotationSlider.Value;
        cameraHandler.sensibilityRotationVertical = maxUpDownSensibility * sensibilityRotationSlider.Value;
        
        cameraHandler.sensibilityMovementUpDown = maxUpDownSensibility * sensibilityUDSlider.Value;
        cameraHandler.sensibilityMovementRightLeft = maxRightLeftSensibility * sensibilityLRSlider.Value;
    }
    
    void OnDisable(){
        if(rectController != null){
            rectController.enabled = false;
        }
    }
    
    /// <summary>
    /// Removes the InputRect that this component registered its rects on.
    /// </summary>
    void OnDestroy(){
        Destroy(rectController);
    }
}
