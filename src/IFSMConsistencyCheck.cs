/*
 * A check over a ref list of FSM states, returning a bool.
 */
using System.Collections.Generic;

public interface IFSMConsistencyCheck
{
    bool ConsistencyCheck(ref List<FSMState> states);
}
