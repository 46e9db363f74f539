/*
 * Prize categories; Undefined is zero, so a default-initialised value reads as Undefined.
 */
using UnityEngine;

public enum CategoryPrize {
    Undefined,
	NotRepeatable,
	Repeatable
}
