namespace FootballManagement
{
	/// <summary>Datos de la competicion de un pais concreto. Basicamente si los equipos clasificados automaticamente y los que han de pasar por la fase de clasificacion
	/// 	al inicio de la temporada. </summary>
	public class CountryCompetitionData
	{
		/// <summary>
		/// The per-country figures for one competition: how many clubs enter directly and how many
		/// go through the qualifying phase.
		/// </summary>
		public struct CountryCompetitionDataInfo
		{
			public int countryId;
			public int competitionId;
			public int numAutoQualified;
			public int numQualificationPhase;
		}

		CountryCompetitionDataInfo info;

		/// <summary>
		/// Stores the record as given. No check is made that the counts are non-negative.
		/// </summary>
		public CountryCompetitionData (CountryCompetitionDataInfo init)
		{
			info = init;
		}

		/// <summary>
		/// The property name is spelled this way. Callers depend on the exact spelling.
		/// </summary>
		public int CountrId
		{
			get { return info.countryId; }
			set { info.countryId = value; }
		}

		public int CompetitionId
		{
			get { return info.competitionId; }
			set { info.competitionId = value; }
		}

		public int NumAutoQualified
		{
			get { return info.numAutoQualified; }
			set { info.numAutoQualified = value; }
		}

		public int NumQualificationPhase
		{
			get { return info.numQualificationPhase; }
			set { info.numQualificationPhase = value; }
		}
	}
}
