using UnityEngine;

/// <summary>
/// Base of the state machine configurators: loads the configuration text from Resources and hands it
/// to Parse; Build then makes the FSMSystem with the states the builder knows.
/// </summary>
public abstract class FSMConfigurator
{
	public FSMConfigurator(string fsmConfigFile)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(fsmConfigFile);
		Parse(textAsset.text);
	}

	public abstract void Parse(string fsmConfig);

	public abstract FSMSystem Build(FSMStateBuilder stateBuilder);
}
