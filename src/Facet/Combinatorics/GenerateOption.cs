namespace Facet.Combinatorics
{
	/// <summary>
	/// Enumeration defining whether there should be repetitions in combinations/variations generator.
	/// </summary>
	public enum GenerateOption
	{
		/// <summary>
		/// No repetitions should be generated. Instead, the next
		/// combination/variation with different items will be generated.
		/// </summary>
		WithoutRepetition,

		/// <summary>
		/// Repetitive combination/variations will also be generated.
		/// </summary>
		WithRepetition
	}
}
