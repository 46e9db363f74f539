using UnityEngine;

//rimuove le nuvole dopo un tempo defunto
public class ParticleDeadTime : MonoBehaviour
{
    public float deadTime = 1.0f;
    
    /// <summary>
    /// Lifetime is read in Awake, so changes made after spawn have no effect.
    /// </summary>
    void Awake ()
    {
        Destroy (gameObject, deadTime);
    }
}
