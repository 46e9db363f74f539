/// <summary>
/// Input for ActionCPU; only outcomeId and teamId are read there.
/// </summary>
public class ActionCPUParam : BaseActionParam
{
	public int			phaseId;
	public int			outcomeId;
	public int			teamId;
	public bool			teamIsAttacking;
	public bool			teamIsDefending;
}
