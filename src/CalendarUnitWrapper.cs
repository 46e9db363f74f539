/// <summary>
/// Calendar units numbered explicitly, from Era at zero to Quarter at ten.
/// </summary>
public enum CalendarUnitWrapper
{
	Era               = 0, 
	Year              = 1, 
	Month             = 2,
	Day				  = 3,
	Hour			  = 4,
	Minute			  = 5,
	Second			  = 6,
	Week			  = 7,	
	Weekda            = 8,
	WeekdayOrdinal    = 9,
	Quarter			  = 10
}
