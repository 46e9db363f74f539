/*
 * In-app purchase result codes; NoError is zero, the default.
 */
using UnityEngine;

public enum IAPError
{
	NoError,
	ErrorBusy,
	AlreadyInitialized,
	NotYetInitialized,
	NotAvailable,
	ProductNotExists
}
