/*
 * Passes the target transform, the enabled flag and the score callback straight through to its
 * BasketCollider, which does all the detection.
 */
using UnityEngine;

public class Basket : MonoBehaviour {

    [SerializeField]
    private BasketCollider colliderBasket;

    private Transform objectToCheck;
    
    public Transform ObjectToCheck {
        set {
            colliderBasket.ObjectToCheck = value;
        }
    }

    public bool EnableCollision {
        get {
            return colliderBasket.enabled;
        }
        set {
            colliderBasket.enabled = value;
        }
    }

    public System.Action<int> OnTriggerBall {
        set {
            colliderBasket.BallTrigger = value;
        }
    }
}
