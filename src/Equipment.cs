/*
 * Empty class with only a parameterless constructor and no state.
 */
using FootballManagement;

public class Equipment
{
    public Equipment()
    {
    }
}
