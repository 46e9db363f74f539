using UnityEngine;

public class ShootTouchInputParam : BaseCommandParam
{
    /// <summary>
    /// NORMAL << factor do spin para shoot (tiro liso livre) no eixo y quando a bola está alta
    /// </summary>
    public float yMaxAirPositiveSpinFactor = 0.8f;

    public float spin_Y_Reduction = 3f;

    /// <summary>
    ///  NORMAL << factor do spin para shoot no eixo x da bola
    /// </summary>
    public float verticalSpinByForce = 0.2f;

    /// <summary>
    /// NORMAL << Valor que defini a porção da tela que sao considerados valores "exatos" no eixo X caso nao seja ligado o force for spin. Se for 0, o valor que define a divisao eh 3, logo 1/3 da tela eh considerado fixo. Se for 0.33, esse valor eh 4.
    /// </summary>
    public float deadSpinZoneDelta = 0.25f;

    // Mapeamento da skill com os valores finais
    /// <summary>
    /// Mapeamento da skill com os valores finais << FORCE :::: maxForce: (19) - minForce: (10)
    /// </summary>
    public float maxForceValue = 19f;
    /// <summary>
    /// Mapeamento da skill com os valores finais << SPIN ::: maxSpinFactor: (1) - minSpinFactor: (0.25)
    /// </summary>
    public float maxSpinFactor = 1;

    /// <summary>
    /// Lower ends of the force and spin ranges whose upper ends are declared above.
    /// </summary>
    public float minForceValue = 10f;
    public float minSpinFactor = 0.25f;
    /// <summary>
    /// Mapeamento da fórmula do valor "Y" da força (impulso para cima da bola)
    /// </summary>
    public float constYForceMagn = 4f;
    public float constDivisorFactorYForceMagn = 4f;
    public float minForceThreshForUpForce = 0.15f;
    public float maxForceThreshForUpForce = 0.7f;

    public ShootTouchInputParam()
    {

    }

    /// <summary>
    /// ScriptableObject types are made with CreateInstance rather than new.
    /// </summary>
    public static ShootTouchInputParam Create()
    {
        return ScriptableObject.CreateInstance<ShootTouchInputParam>();
    }

    /// <summary>
    /// Linear blend from min to max by skill, with no clamping. Force 10 to 19 at skill 0.5 gives
    /// 14.5, and skill 1.2 gives 20.8.
    /// </summary>
    public static float getParamInfluncedBySkill(float paramMinValue, float paramMaxValue, float skillValue)
    {
        return paramMinValue + (paramMaxValue - paramMinValue) * skillValue;
    }

}
