/// <summary>
/// Phase number and group number carried together as one value.
/// </summary>
public struct PhaseAndGroupNum
{
	public int phaseNum;
	public int groupNum;
}
