using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
    /// <summary>
    /// Camera that stays behind the ball along the goal-to-ball line, looking toward the goal, with
    /// lerp speed reduced as the ball nears the goal.
    /// </summary>
    [System.Serializable]
    public class FollowTargetBehind : FreeCameraBehavior
    {

        // Un comportement de caméra inspiré du hockey.
        // C'est une caméra derrière le joueur, dont la position et la rotation sont lerpée


        // ------------------------- variables -------------------------

        private Vector3 goalLimitPosition; // position du but
        public Stadium currentInfo;
        public Transform targetFirst; 	// Le joueur auquel suit la caméra

        private Vector3 lastTargetPosition; // contient la dernière position du joueur suivi.

        // Paramètres pour contrôler le comportement de la caméra (valeurs par défaut données par le game designer):
        public float fov = 65; 				//larger = wider (closer to camera) distance from light. (10-120)
        public float deltaHeight = 3; 		// la hauteur de la camera au dessus du joueur. Pas le sol, moins haut que la tête.
        public float lerpPosFactor = 0.03f; // combien la position de la caméra rejoint l'objectif entre chaques frames (speed 2nd arg)
        public float lerpRotFactor = 0.005f; // combien la rotation de la caméra rejoint l'objectif entre chaques frames (speed 2nd arg)
        public float deltaForwardFromTarget = -12; // Distance de la respwan ball sur l'axe goal radius (la direction)
        public float rotDegAboutXAxis = 30; // Inclinaison de la caméra (x euler angle)

        private float currentYPosLerp = 1; //current ratio value between 0 and 1 for lerp. Difference for the y axis because the image has to roll at high speed
        private float currentXZPosLerp = 1; //current ratio value between 0 and 1 for lerp. Used on x and z axis and others variables (position)
        private float currentRotLerp = 1; //current ratio value between 0 and 1 for lerp

        // facteur qui réduit la vitesse de lerp quand la balle est close au but. 
        // Il ne sert a rien que la caméra rejoigne l'objectif à toute vitesse si de toute façon la balle va rentrer dans les limites du but. 
        // Exemple: balle à 9 mètre du but, avec une XZlerpReductionFactor = 10: distance est passée à 9 - 5mètres = 4 mètres, divisé par XZlerpReductionFactor = 0.4. Donc la vitesse de lerp est multipliée par 0.4, le mouvement de caméra est en moins réactif quand la balle est proche.
        public float XZlerpReductionFactor = 10;
        public float YlerpReductionFactor = 10;
        /// <summary>
        /// Below this distance from the goal the lerp speed reaches 0 and the camera stops moving;
        /// the dist / reduction factor term is clamped to 0..1.
        /// </summary>
        public float minDistStopLerp = 5; // à partir de la distance spécifiée les rotations/positions ne sont plus lerpées -> rendu moins joli quand la balle est close au goal. 

        /// <summary>
        /// The camera never sits closer to the goal on the XZ plane than this, because distValue is
        /// clamped to 0 or more.
        /// </summary>
        public float minDistanceFromLimit = 800; // Une limite pour que la caméra ne dépasse pas une certaine distance au delà du premier target (solève un bug si la balle est en dehors des limites du stade)

        // ------------------------- méthodes -------------------------
        public static FollowTargetBehind Create()
        {
            return ScriptableObject.CreateInstance<FollowTargetBehind>();
        }

        protected override void FixedUpdateImplementation()
        {

        }

        public override Camera cameraUsed
        {
            get {
                return base.cameraUsed;}
            set {
                base.cameraUsed = value; }
        }

        protected override void OnActivatedImpl()
        {
            // Application des variables obtenues dans le editeur / json
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;

            // Calcul de la position de la caméra à l'activation: 

            // On fait la projection sur XZ, tout autour du point en y = 0, on normalise, et on similifie les constantes:
            Vector3 diffTargetGoalProjectedXZ = targetFirst.localPosition - goalLimitPosition; // distance entre le target et le ball


            //Le system conserve la hauteur (y) du joueur, on supprime cet facteur pour avoir une rotation stable
            diffTargetGoalProjectedXZ.y = 0f;

            float magnitudeLimitTarget = diffTargetGoalProjectedXZ.magnitude;
            Vector3 norlalizeLimitTarget = diffTargetGoalProjectedXZ.normalized; // uniquement la direction
            // diffCurrentCameraGoalProjectedXZ is not read after this.
            Vector3 diffCurrentCameraGoalProjectedXZ = cameraUsed.transform.localPosition - goalLimitPosition;
            diffCurrentCameraGoalProjectedXZ.y = 0;

            // tout autour de 0:
            float distNormalValue = magnitudeLimitTarget + deltaForwardFromTarget- minDistanceFromLimit;
            // Example: ball 830 from the goal, deltaForwardFromTarget -12, minDistanceFromLimit
            // 800 gives 18, so the camera sits 818 from the goal. The clamp keeps the total
            // between 800 and 1800.
            float distValue = Mathf.Clamp(distNormalValue, 0, 1000);

            Vector3 positionFromTarget = goalLimitPosition + (norlalizeLimitTarget * (minDistanceFromLimit + distValue)); // final goal pos with the right direction;

            cameraUsed.transform.localPosition = positionFromTarget + (Vector3.up * deltaHeight); // la position du point que regarde la caméra, en hauteur (avec la bonne distance au sol)

            // Looks from the ball side back toward the goal. A ball straight above the goal gives
            // a zero XZ vector and a zero forward.
            cameraUsed.transform.forward = -norlalizeLimitTarget;				//la direction que regarde la camera en x y z

            Vector3 eulerAngleInit =  Vector3.right * rotDegAboutXAxis;
            // Only the yaw from the line above is kept; the pitch is forced to rotDegAboutXAxis
            // and the roll to 0.
            cameraUsed.transform.localRotation = Quaternion.Euler(eulerAngleInit.x ,cameraUsed.transform.localRotation.eulerAngles.y, eulerAngleInit.z); //The system locked y for x and non x

            lastTargetPosition = targetFirst.localPosition; // sauvegarde de la dernière position connue du joueur
            OnBehaviorFinishCkb();
            enabled = true;
            // Runs one frame right away so the camera moves on this activation without waiting for
            // the next Update.
            UpdateImplementation();
        }

        protected override void OnDisactivatedImpl()
        {
        }

        public override void SetTargets(object iTarList)
        {
            GameplayCameraManagerParam gameplayParam = iTarList as GameplayCameraManagerParam;

            cameraUsed.fieldOfView = fov;

            targetFirst = gameplayParam.ball; // le ball target

            // The north goal wins when both are set; south is used only when north is null.
            if(gameplayParam.north != null)
            {
                goalLimitPosition = gameplayParam.north.goalCenter.position;
            }
            else
            {
                goalLimitPosition = gameplayParam.south.goalCenter.position;
            }
        }



        private void ComputePosition()
        {
            // --- Sauvegarde de la position du joueur: ---
            lastTargetPosition = targetFirst.localPosition;

            // --- Computing des valeurs X Z: ---
            // Lerp de la position de la caméra sur sa position cible.

            // Variable intermédiaire:
            // On fait la projection sur XZ, tout autour du point en y = 0, on normalise, et on similifie les constantes:
            Vector3 diffTargetGoalProjectedXZ = lastTargetPosition - goalLimitPosition; // distance entre le target et le ball

            
            //Le system conserve la hauteur (y) du joueur, on supprime cet facteur pour avoir une rotation stable
            diffTargetGoalProjectedXZ.y = 0f;
            
            float magnitudeLimitTarget = diffTargetGoalProjectedXZ.magnitude;
            Vector3 norlalizeLimitTarget = diffTargetGoalProjectedXZ.normalized; // uniquement la direction
            Vector3 diffCurrentCameraGoalProjectedXZ = cameraUsed.transform.localPosition - goalLimitPosition;
            diffCurrentCameraGoalProjectedXZ.y = 0;

            // tout autour de 0:
            float distNormalValue = magnitudeLimitTarget + deltaForwardFromTarget- minDistanceFromLimit;
            float distValue = Mathf.Clamp(distNormalValue, 0, 1000);

            // Variables associées au lerping, selon un facteur de réduction (reproduit l'effet visuel d'un quasi zoom quand la balle est proche):
            // calcul du currentReductionFactorByBallDistance, facteur de réduction de la vitesse de lerp selon la distance de la balle par rapport au goal

            float dist = (magnitudeLimitTarget - minDistStopLerp);
            // Example: ball 9 from the goal with minDistStopLerp 5 and factor 10 gives 0.4, so the
            // lerp runs at 40 percent of lerpPosFactor.
            float currentLerpReductionFactorByBallDistanceXZ = Mathf.Clamp01(dist / XZlerpReductionFactor);
            currentXZPosLerp = currentLerpReductionFactorByBallDistanceXZ * lerpPosFactor; // valeur finale pour X et Z

            float currentLerpReductionFactorByBallDistanceY = Mathf.Clamp01(dist / YlerpReductionFactor);
            currentYPosLerp = currentLerpReductionFactorByBallDistanceY * lerpPosFactor; //valeur finale pour Y

            Vector3 positionFromTarget = goalLimitPosition + (norlalizeLimitTarget * (this.minDistanceFromLimit + distValue)); // final goal pos with the right direction;
            // The target height is deltaHeight, never lower than the
            // ball's own height.
            float goalFinalDeltaHeight = deltaHeight > lastTargetPosition.y ? deltaHeight : lastTargetPosition.y * 1f; // position finale camera sur Y

            // --- Position X Z de la caméra: ---
            // Lerp sur X et Z exclusivement:
            // On récupère la position actuelle de la caméra, et on récupère sa coord actuelle en hauteur (axe y) en la permutant dans la position à atteindre 
            //pour avoir juste le lerp en X Z 
            //et ne pas toucher au Y donc on utilise un vecteur temporaire
            cameraUsed.transform.localPosition = Vector3.Lerp(cameraUsed.transform.localPosition, positionFromTarget + (cameraUsed.transform.localPosition.y * Vector3.up), currentXZPosLerp);

            // --- Y de la caméra: ---
            Vector3 tempMaxCameraPos = cameraUsed.transform.localPosition;
            tempMaxCameraPos.y = goalFinalDeltaHeight;
            cameraUsed.transform.localPosition = Vector3.Lerp(cameraUsed.transform.localPosition, tempMaxCameraPos, currentYPosLerp);

            // --- Rotation de la caméra: ---
            // Le facteur de rotation est le meme que celui lerp en X et Z, on le multiplie par le facteur de lerp de rotation pour le contrôle fin:
            currentRotLerp = currentXZPosLerp * lerpRotFactor;

            cameraUsed.transform.forward = Vector3.Lerp( cameraUsed.transform.forward, -norlalizeLimitTarget, currentRotLerp); //Another system in parallele

            Vector3 eulerAngle =  Vector3.right * rotDegAboutXAxis;
            // As at activation, the lerped forward gives only the yaw; the pitch is fixed and the
            // roll is 0.
            cameraUsed.transform.localRotation = Quaternion.Euler(eulerAngle.x ,cameraUsed.transform.localRotation.eulerAngles.y, eulerAngle.z); //The system locked y for x and non x
        }



        protected override void UpdateImplementation()
        {
            // Si la balle est du bon coté du terrain: 
            if(targetFirst.localPosition.sqrMagnitude < goalLimitPosition.sqrMagnitude)
            {
                ComputePosition();
            }
        }

        public override void OnPostRender()
        {
        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad (obj);
            SetParam (obj ["param"] as Dictionary<string, object>);
        }

        private void SetParam(Dictionary<string, object> param)
        {
            // on veut toutes les valeurs, vu que le game designer peut juste peaufiner certaines variables.
            deltaHeight = float.Parse(DictionaryTool.GetValueString(param, "deltaHeight", "3"));
            lerpPosFactor = float.Parse(DictionaryTool.GetValueString(param, "lerpPosFactor", "0.03"));
            lerpRotFactor = float.Parse(DictionaryTool.GetValueString(param, "lerpRotFactor", "0.005"));
            deltaForwardFromTarget = float.Parse(DictionaryTool.GetValueString(param, "deltaForwardFromTarget", "-12"));
            rotDegAboutXAxis = float.Parse(DictionaryTool.GetValueString(param, "rotDegAboutXAxis", "30"));
            minDistanceFromLimit = float.Parse(DictionaryTool.GetValueString(param, "minDistanceFromLimit", "800"));
            // These three defaults match the field defaults (10, 10, 5), so a file
            // that omits a key gets the same values as a new instance.
            XZlerpReductionFactor = float.Parse(DictionaryTool.GetValueString(param, "XZlerpReductionFactor", "10"));
            YlerpReductionFactor = float.Parse(DictionaryTool.GetValueString(param, "YlerpReductionFactor", "10"));
            minDistStopLerp = float.Parse(DictionaryTool.GetValueString(param, "minDistStopLerp", "5"));
        }

        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave ();
            obj ["id"] = "FollowTargetBehind";

            Dictionary<string, object> assocParam = obj ["param"] as Dictionary<string, object>;

            // Values are stored as floats and read back through GetValueString; keys must match
            // SetParam exactly.
            assocParam.Add ("deltaHeight", deltaHeight);
            assocParam.Add ("lerpPosFactor", lerpPosFactor);
            assocParam.Add ("lerpRotFactor", lerpRotFactor);
            assocParam.Add ("deltaForwardFromTarget", deltaForwardFromTarget);
            assocParam.Add ("rotDegAboutXAxis", rotDegAboutXAxis);
            assocParam.Add ("minDistanceFromLimit", minDistanceFromLimit);
            assocParam.Add ("YlerpReductionFactor", YlerpReductionFactor);
            assocParam.Add ("XZlerpReductionFactor", XZlerpReductionFactor);
            assocParam.Add ("minDistStopLerp", minDistStopLerp);

            return obj;
        }

        public override void Destroy ()
        {
            base.Destroy ();

            targetFirst = null;
        }

    }
}
