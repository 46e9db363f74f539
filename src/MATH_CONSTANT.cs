/*
 * Two shared float tolerances; FLOAT_ZERO is about a hundredth of FLOAT_EPSILON.
 */
using UnityEngine;

public class MATH_CONSTANT {
    
    public static float FLOAT_EPSILON = 0.00011754943f;

    public static float FLOAT_ZERO = 1.1754944e-06f;
}
