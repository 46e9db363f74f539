/*
 * Pulses the _GlowFactor float on a mesh's shared material. Initialize, run by Awake, builds the
 * sine table if none exists, then disables and hides the object. PlayGlowAnimation re-enables it
 * so Update writes one entry per frame, stepping the index by the pulse factor. StopGlowAnimation
 * zeroes the value and hides the object.
 */
using UnityEngine;

public class GlowScript : MonoBehaviour
{

    [SerializeField]
    private MeshRenderer meshRendererGlow;
    private Material glowMaterial;
    /// <summary>
    /// Static, so every instance shares one table, built by whichever instance initializes first.
    /// Later instances' factorLength, minGlow and maxGlow do not change it, so the cycle follows
    /// the first table's length.
    /// </summary>
    static float[] glowFactor;

    private int index = 0;
    private string glowFactorParam = "_GlowFactor";
    private bool isAlreadyInit = false;

    public int factorLength = 10;
    public float maxGlow = 1f;
    public float minGlow = 0.1f;
    public int pulseFactor = 1;
    private int currentPulseFactor = 1;

    void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        glowMaterial = meshRendererGlow.sharedMaterial;
        if (glowFactor == null)
        {
            glowFactor = new float[factorLength];
            InitGlowValue();
        }
        currentPulseFactor = pulseFactor;
        this.enabled = false;
        isAlreadyInit = true;
        this.gameObject.SetActive(false);
    }

    void Init()
    {        
    }

    void InitGlowValue()
    {
        minGlow = Mathf.Clamp(minGlow, 0, maxGlow);
        maxGlow = Mathf.Clamp(maxGlow, minGlow, 1);

        for (int i = 0; i < factorLength; i++)
        {
            // 180 / factorLength is integer division: with 10 it gives 18, so entries run from sin
            // 0° to sin 162° times maxGlow, peaking at i = 5.
            glowFactor[i] = Mathf.Sin(Mathf.Deg2Rad * (180 / factorLength) * i) * maxGlow;
        }
    }

    void Update()
    {
        glowMaterial.SetFloat(glowFactorParam, glowFactor[index]);

        index += currentPulseFactor;
        // Wraps to the table length, e.g. 10 entries with pulse 3 give 0, 3, 6, 9, 2.
        index %= glowFactor.Length;
    }

    public void PlayGlowAnimation()
    {
        currentPulseFactor = pulseFactor;
        this.enabled = true;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the parameterless overload, this restarts from the first entry.
    /// </summary>
    public void PlayGlowAnimation(int pulseFactor)
    {
        currentPulseFactor = pulseFactor;
        index = 0;
        this.enabled = true;
        this.gameObject.SetActive(true);
    }

    public void StopGlowAnimation()
    {
        if (glowMaterial != null)
            glowMaterial.SetFloat(glowFactorParam, 0);
        index = 0;
        this.enabled = false;
        // Skipped before Initialize, so an early Stop leaves the object active.
        if (isAlreadyInit)
            this.gameObject.SetActive(false);
    }
}
