/*
 * Error kind: Missing is 1, and Duplicate follows as 2.
 */
namespace FootballManagement
{
	public enum MissinOrDuplicateErrorType {
		Missing = 1,
		Duplicate 
	}
}
