using UnityEngine;
using FootballManagement;

namespace UIMenu
{
	/// <summary>
	/// Class holding on the editor the unique info to be mapped with each and every one of the unconvocability reasons / verdicts and convocation verdict.
	/// </summary>
	public class UIConvocation : ScriptableObject
	{
		/// <summary>
		/// <see cref="FootballManagement.PlayerConvocability"/> tuple.
		/// </summary>
		[SerializeField]
		private ConvocationVerdictInfo[] elemsVerdict;			

		/// <summary>
		/// <see cref="FootballManagement.PlayerUnconvocabilityReason"/> tuple.
		/// </summary>
		[SerializeField]
		private ConvocationUnconvocabilityReasonInfo[] elemsUnconvocability;

		/// <summary>
		/// <see cref="FootballManagement.PlayerReserveReason"/> tuple.
		/// </summary>
		[SerializeField]
		private ConvocationReserveReasonInfo[] elemsReserve;

		/// <summary>
		/// Gets the info object from the scriptable object pertaining to <paramref name="iVerdict"/>.
		/// </summary>
		/// <returns>The <see cref="UIMenu.ConvocationVerdictInfo"/> info value pertaining to <paramref name="iVerdict"/>.</returns>
		/// <param name="iVerdict">Convocation Verdict.</param>
		public string GetInfo ( PlayerConvocability iVerdict )
		{
			string verdictInfo = string.Empty;
			for( int i = 0, _iLen = elemsVerdict.Length; i < _iLen; i++ )
			{
				if( iVerdict == elemsVerdict[ i ].verdict )
				{
					verdictInfo = elemsVerdict[ i ].iInfo;
				}
			}
			
			return verdictInfo;
		}

		/// <summary>
		/// Gets the info from the scriptable object pertaining to <paramref name="iVerdict"/>.
		/// </summary>
		/// <returns>The <see cref="UIMenu.ConvocationUnconvocabilityReasonInfo"/> info value pertaining to <paramref name="iVerdict"/>.</returns>
		/// <param name="iVerdict">Unconvocability reason.</param>
		public string GetInfo ( PlayerUnconvocabilityReason iVerdict )
		{
			string unconvocabilityInfo = string.Empty;
			for( int i = 0, _iLen = elemsUnconvocability.Length; i < _iLen; i++ )
			{
				if( iVerdict == elemsUnconvocability[ i ].unConvocationVerdict )
				{
					unconvocabilityInfo = elemsUnconvocability[ i ].iInfo;
				}
			}
			
			return unconvocabilityInfo;
		}

		/// <summary>
		/// Gets the info from the scriptable object pertaining to <paramref name="iVerdict"/>.
		/// </summary>
		/// <returns>The <see cref="UIMenu.ConvocationReserveReasonInfo"/> info value pertaining to <paramref name="iVerdict"/>.</returns>
		/// <param name="iVerdict">Reserve Verdict</param>
		public string GetInfo ( PlayerReserveReason iVerdict )
		{
			string reserveInfo = string.Empty;
			for( int i = 0, _iLen = elemsReserve.Length; i < _iLen; i++ )
			{
				if( iVerdict == elemsReserve[ i ].reserveConvocatinVerdict )
				{
					reserveInfo = elemsReserve[ i ].iInfo;
				}
			}
			
			return reserveInfo;
		}
	}
}
