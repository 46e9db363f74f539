/// <summary>
/// Calendar system choices; Gregorian is pinned to zero and the rest count up from one.
/// </summary>
public enum CalendarIdentifierWrapper
{
	GregorianCalendar = 0,
	BuddhistCalendar,
	ChineseCalendar,
	HebrewCalendar,
	IslamicCalendar,
	IslamicCivilCalendar,
	JapaneseCalendar,
	RepublicOfChinaCalendar,
	PersianCalendar,
	IndianCalendar,
	ISO8601Calendar
}
