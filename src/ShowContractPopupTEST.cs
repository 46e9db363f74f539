/*
 * Empty MonoBehaviour: it declares no members, so attaching it does nothing.
 */
using UnityEngine;

public class ShowContractPopupTEST : MonoBehaviour
{
}
