using UnityEngine;

public class DemoStadium : MonoBehaviour {
    private Camera mainCam;
    private float defaultFOV = 60;
    private float minFOV = 1;
    private float maxFOV = 100;
    private float stepFOV = 1;
    private float prevDist;
    private int currAnim = 1;
    [SerializeField]
    private AnimationClip[] clips;

    private void Start() {
        mainCam = Camera.main;
        mainCam.fieldOfView = defaultFOV;
    }

    private void Update() {
        float dist = PinchDistance();
        // Step scales with pinch span as a fraction of screen width; fingers spreading lower the
        // field of view, closing raises it, holding still leaves it.
        float distDelta = dist / Screen.width * stepFOV * (prevDist < dist ? -1 : prevDist > dist ? +1 : 0);

        mainCam.fieldOfView = Mathf.Clamp(mainCam.fieldOfView + distDelta, minFOV, maxFOV);

        prevDist = dist;

        if (!animation.isPlaying) {
            // Starts at index 1, so clip 0 plays only after the list wraps round.
            animation.Play(clips[currAnim].name);
            ++currAnim;
            currAnim %= clips.Length;
        }
    }

    private float PinchDistance() {
        if (Input.touchCount >= 2) {
            var point1 = Input.GetTouch(0).position;
            var point2 = Input.GetTouch(1).position;
            return Vector2.Distance(point1, point2);
        }
        return 0;
    }
}
