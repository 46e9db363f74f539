/*
 * Turns a kick direction, a hit vector and a force into a kick impulse and then hands control to
 * kickCallBack. Callers set NormalizedKickDirection, NormalizedHitVector, NormalizedKickForce and
 * KickCallBack before calling Kick, then read the result from KickImpulse. Optional line renderers
 * draw the impulse as a line ending at SphereWorldPosition.
 */
using System;
using UnityEngine;

[Serializable]
public class SphereShooter {
  #region SERIALIZE FIELDS

  [SerializeField]
  private float kickForceMultiplier = 4f;
  [SerializeField]
  private float verticalForceMultiplier = 2f;
  [SerializeField]
  private float horizontalForceMultiplier = 2f;
  #endregion
 
  #region VARIABLES
  //Vectors for kick force
  private Vector3 normalizedKickDirection;
  private float normalizedKickForce;
  private Vector3 normalizedHitVector;
  private Vector3 sphereWorldPosition;
  private Vector3 kickImpulse;
  private Action kickCallBack;
  #endregion
  #region VECTOR RENDER components
  private bool showShootForce;
  public LineRenderer myHorizVectorRender;
  public LineRenderer myVerticVectorRender;
  public LineRenderer mykickVectorRender;
  #endregion

  #region PRIVATE METHODS
  /// <summary>
  /// Keeps only the x component of the scaled hit vector.
  /// </summary>
  private void ComputeHorizForce(out Vector3 horizForce){
    horizForce = normalizedHitVector * horizontalForceMultiplier;
    horizForce.y = horizForce.z = 0;
  }
  /// <summary>
  /// Keeps only the y component of the hit vector.
  /// </summary>
  private void ComputeVerticalForce(out Vector3 verticalForce){
    verticalForce = normalizedHitVector; 
    verticalForce.x = 0;
    verticalForce.z = 0;
  }
  /// <summary>
  /// The vertical vector is normalized, so any nonzero height adds a full unit up or down before
  /// the sum is normalized; a zero vector normalizes to zero and leaves only the kick direction.
  /// For example, take direction (0,0,1), hit y 0.5, vertical multiplier 2, kick multiplier 4 and
  /// force 0.5: the sum (0,1,1) normalizes to about (0,0.71,0.71), giving an impulse of about
  /// (0,1.41,1.41).
  /// </summary>
  private void ComputeShootImpulse(ref Vector3 verticalForce, out Vector3 shootImpulse){
    shootImpulse = (NormalizedKickDirection + verticalForce.normalized).normalized;
    shootImpulse.y *= verticalForceMultiplier;
    shootImpulse.z *= normalizedKickForce * kickForceMultiplier;
    shootImpulse.x *= normalizedKickForce * kickForceMultiplier;
  }
  #endregion
  #region PROPERTIES
  public Vector3 SphereWorldPosition{
    set{
      sphereWorldPosition = value;
    }
    get{
      return sphereWorldPosition;
    }
  }
  public Vector3 NormalizedHitVector{
    set{
      normalizedHitVector = value;
    }
    get{
      return normalizedHitVector;
    }
  }
  public float KickForceMultiplier{
    set{
      kickForceMultiplier = value;
    }
    get{
      return kickForceMultiplier;
    }
  }
  public float VerticalForceMultiplier{
    set{
      verticalForceMultiplier = value;
    }
    get{
      return verticalForceMultiplier;
    }
  }
  public float HorizontalForceMultiplier{
    set{
      horizontalForceMultiplier = value;
    }
    get{
      return horizontalForceMultiplier;
    }
  }
  public Vector3 NormalizedKickDirection{
    set{
      normalizedKickDirection = value;
    }
    get{
      return normalizedKickDirection;
    }
  }
  public float NormalizedKickForce{
    set{
      normalizedKickForce = value;
    }
    get{
      return normalizedKickForce;
    }
  }
  public Action KickCallBack{
    set{
      kickCallBack = value;
    }
    get{
      return kickCallBack;
    }
  }
  public Vector3 KickImpulse{
    get{
      return kickImpulse;
    }
    set{
      kickImpulse = value;
    }
  }
  #endregion
  #region PUBLIC METHODS
  /// <summary>
  /// Writes kickImpulse and then calls kickCallBack, which must already be set.
  /// </summary>
  public void Kick(){
    Vector3 horizForce;
    ComputeHorizForce(out horizForce);
    
    Vector3 verticalForce;
    ComputeVerticalForce(out verticalForce);
    
    ComputeShootImpulse(ref verticalForce, out kickImpulse);

    if(showShootForce){
      ShowShootVectors(); 
    }
    kickCallBack();
  }
  public bool ShowShootForce{
    set{
      showShootForce = value;
    }
    get{
      return showShootForce;
    }
  }
  
  /// <summary>
  /// Recomputes the same impulse and draws it from SphereWorldPosition minus the impulse to
  /// SphereWorldPosition, so the line ends at the ball.
  /// </summary>
  private void ShowShootVectors(){
    Vector3 verticalForce;
    ComputeVerticalForce(out verticalForce);
    myHorizVectorRender.SetColors(Color.green,Color.green);

    Vector3 shootImpulse;
    ComputeShootImpulse(ref verticalForce, out shootImpulse);
    myHorizVectorRender.SetColors(Color.blue,Color.blue);
    mykickVectorRender.SetPosition(0,sphereWorldPosition-shootImpulse);
    mykickVectorRender.SetPosition(1,sphereWorldPosition);
  }
  #endregion
}
