/*
 * Converts between FootballConfederation values and region names, a Country and its data name, and
 * a competition and a league code string. The two confederation overloads invert each other for
 * the seven listed values. An unlisted enum value gives an empty string, and an unknown string
 * gives Global.
 */
using System;
using FootballManagement;

public static class ContractConverter 
{
	public static string ConfederationConverter( FootballConfederation confederation )
	{
		string res = string.Empty;
		switch(confederation) {
		case FootballConfederation.UEFA:
			res = "Europe";
			break;	
		case FootballConfederation.CONCACAF:
			res = "NorthAmerica";
			break;	
		case FootballConfederation.CONMEBOL:
			res = "SouthAmerica";
			break;	
		case FootballConfederation.AFC:
			res = "Asia";
			break;	
		case FootballConfederation.OFC:
			res = "Oceania";
			break;	
		case FootballConfederation.CAF:
			res = "Africa";
			break;	
		case FootballConfederation.Global:
			res = "Global";
			break;
		}
		return res;
	}

	public static FootballConfederation ConfederationConverter( string confederation )
	{
		FootballConfederation res = FootballConfederation.Global;
		switch(confederation) {
		case "Europe":
			res = FootballConfederation.UEFA;
			break;	
		case "NorthAmerica":
			res = FootballConfederation.CONCACAF;
			break;	
		case "SouthAmerica":
			res = FootballConfederation.CONMEBOL;
			break;	
		case "Asia":
			res = FootballConfederation.AFC;
			break;	
		case "Oceania":
			res = FootballConfederation.OFC;
			break;	
		case "Africa":
			res = FootballConfederation.CAF;
			break;	
		case "Global":
			res = FootballConfederation.Global;
			break;
		}
		return res;
	}

	public static string CountryConverter(FootballManagement.Country iConutry)
	{
		return iConutry.Data.Name;
	}

	public static FootballManagement.Country CountryConverter(string iName)
	{
		return null;
	}

	/// <summary>
	/// Street leagues map level 1 to "4" and any other level to "5". Other types map levels 1 to 3
	/// to "1" to "3" and leave any other level as an empty string. Example: a street league at
	/// level 2 gives "5", and a non-street league at level 4 gives "".
	/// </summary>
	public static string LeagueConverter(CompetitionData competition) {
		string res = string.Empty;
		if(competition.Type ==  CompetitionType.StreetLeague) {
			if(competition.Level == 1) {
				res = "4";
			} else {
				res = "5";	
			}
		} else {
			switch(competition.Level) {
			case 1:
				res = "1";	
				break;
			case 2:
				res = "2";	
				break;
			case 3:
				res = "3";	
				break;
			}
		}
		return res;
	}

	public static FootballManagement.CompetitionData LeagueConverter(string competition) {
		return null;
	}

}
