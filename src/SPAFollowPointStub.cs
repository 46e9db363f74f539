using UnityEngine;

public class SPAFollowPointStub : MonoBehaviour {
    SoccerPlayerAnimation spa;
    public Transform follow;
    // Use this for initialization
    void Start () {
        this.spa = this.gameObject.GetComponent<SoccerPlayerAnimation>();
    }
    
    // Update is called once per frame
    void Update () {
        // Without a target, the interest point keeps its last value.
        if (follow == null)
        {
            return;
        }
        // This is copied every frame, so the point follows a moving transform.
        this.spa.config.interestPoint = follow.position;
    }
}
