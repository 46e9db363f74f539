/*
 * Parses a JSON config of the shape fsm_states: [{state_id, transitions: [...]}] into a map from
 * state id to transition strings. Build then turns each entry into an FSMState from the state
 * builder and adds it to a new FSMSystem. A leading '+' or '-' on a transition string marks it
 * NOLEAVING and is stripped before hashing; an unprefixed string is COMPLETE.
 */
using System.Collections.Generic;

public class FSMJsonConfigurator : FSMConfigurator
{
    private class StateMachineConfigState
    {
        public string state_id = string.Empty;
        public List<string> transitions;
    }

    private class StateMachineConfig
    {
        public List<StateMachineConfigState> fsm_states;
    }

    /// <summary>
    /// Filled by Parse and read by Build; Dictionary.Add makes a repeated state_id throw.
    /// </summary>
    private Dictionary<string, List<string> > statesTransitions = new Dictionary<string, List<string> >();

    public FSMJsonConfigurator(string fsmJsonConfigFile)
        : base(fsmJsonConfigFile)
    {
    }

    public override void Parse(string fsmConfig)
    {
        Dictionary<string, object> jsonDict = MiniJSON.Json.Deserialize(fsmConfig) as Dictionary<string, object>;
        // Missing keys or values of the wrong type throw here or in the casts below rather than
        // being skipped.
        List<object> statesList = (List<object>)jsonDict["fsm_states"];

        for (int i = 0; i < statesList.Count; ++i)
        {
            Dictionary<string, object> state = statesList[i] as Dictionary<string, object>;
            string stateId = (string)state["state_id"];

            List<string> trans = new List<string>();
            List<object> transitions = (List<object>)state["transitions"];

            for (int j = 0; j < transitions.Count; ++j)
            {
                string transition = (string)transitions[j];
                trans.Add(transition);
            }

            statesTransitions.Add(stateId, trans);
        }
    }

    private FSMTransitionType ParseTransitionType(string transition)
    {
        // An empty transition string throws here, since index 0 does not exist.
        if(transition[0] == '+')
        {
            return FSMTransitionType.NOLEAVING;
        }
        else if(transition[0] == '-')
        {
            return FSMTransitionType.NOLEAVING;
        }

        return FSMTransitionType.COMPLETE;
    }

    private int ParseTransitionHash(string transition)
    {
        if(transition[0] == '+' || transition[0] == '-')
        {
            //filtro il + -
            string stateId = transition.Substring(1, transition.Length-1);
            return stateId.GetHashCode();
        }

        return transition.GetHashCode();
    }

    public override FSMSystem Build(FSMStateBuilder stateBuilder)
    {
        FSMSystem system = new FSMSystem();

        foreach (KeyValuePair<string, List<string>> item in statesTransitions)
        {
            string stateId = item.Key;
            
            FSMState newState = stateBuilder.NewState(stateId);
            
            List<string> transition = item.Value;
            foreach(string toState in transition)
            {
                FSMTransitionType type = ParseTransitionType(toState);
                // For example, "+match_pause" gives NOLEAVING and the hash of "match_pause";
                // listing both it and "match_pause" for one state throws, because both map to the
                // same key in AddTransition.
                int toStateHash = ParseTransitionHash(toState);
                newState.AddTransition(toStateHash, type);
            }

            system.AddState(newState);
        }

        return system;
    }
}
