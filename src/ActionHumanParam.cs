/// <summary>
/// Input for ActionHuman, which checks outcomeId against the card outcomes.
/// </summary>
public class ActionHumanParam : BaseActionParam
{
	public int 							outcomeId;
}
