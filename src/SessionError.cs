/*
 * Session result codes; NoError is zero, the default value.
 */
using UnityEngine;

public enum SessionError
{
	NoError,
	AlreadyConnected,
	NotConnected,
	NotAuthorized,
}
