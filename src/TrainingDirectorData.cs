/*
 * Empty director data type that adds nothing to BaseDirectorData.
 */
using MatchSimulator;

public class TrainingDirectorData : BaseDirectorData
{

}
