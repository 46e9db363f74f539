using System;
using System.Collections.Generic;

using UnityEngine;
using UIMenu;
using FootballManagement;
using GameModes;
using Utils;

/// <summary>
/// Container class for customization options of a Life Event.
/// </summary>
/// <remarks>
/// You can customize your Life Event by setting some choices or preparing multiple pages of explanation.
/// </remarks>
namespace LifeEvents
{
	/// <summary>
	/// Pages are stored as four parallel lists kept at equal length by the five-argument SetPage,
	/// the only place that adds to them; index i of each list describes the same page.
	/// </summary>
	public class EventCustomization
	{
		
		#region Pages
		private List< string > titles;
		private List< string > descriptions;
		private List< string > icons;
		private List< string > atlases;
#endregion
		
		#region Choices
		private string[] choices;
		private string[] choicesIcons;
		#endregion
		
		#region Extra
		private string titlePopup = string.Empty;
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the <see cref="LifeEvents.EventCustomization"/> class.
		/// </summary>
		/// <param name="initialPageNumber">How much "Pages" to initialize. Default one.</param>
		public EventCustomization( int initialPageNumber = 1 )
		{
			// The capacity is only a hint, so no page exists until SetPage is called; Mathf.Max
			// keeps a negative argument from making the List constructor throw.
			titles = new List< string >( Mathf.Max( 0, initialPageNumber ) );
			descriptions = new List< string >( Mathf.Max( 0, initialPageNumber ) );
			icons = new List< string >( Mathf.Max( 0, initialPageNumber ) );
			atlases = new List< string >( Mathf.Max( 0, initialPageNumber ) );
			
			// Four slots, indexed by casting Choices to int; a Choices value of 4 or more throws
			// IndexOutOfRangeException in every choice accessor.
			choices = new string[ 4 ];
			choicesIcons = new string[ 4 ];
		}
		
		/// <summary>
		/// Sets a choice without any icon.
		/// </summary>
		/// <param name="choice">Choice.</param>
		/// <param name="value">Value.</param>
		public void SetChoice( Choices choice, string value )
		{
			SetChoice( choice, value, string.Empty );
		}
		
		/// <summary>
		/// Sets a choice and a related icon.
		/// </summary>
		/// <param name="choice">Choice.</param>
		/// <param name="value">Value.</param>
		/// <param name="icon">Icon.</param>
		public void SetChoice( Choices choice, string value, string icon )
		{
			// Stores the localized text rather than the tag, so a choice counts as unset when the
			// lookup returns null or empty, even though the icon was stored.
			choices[ ( int )choice ] = LanguageTagManager.Instance().GetText( value );
			choicesIcons[ ( int )choice ] = icon;
		}
		
		/// <summary>
		/// Determines if has a choice is already set.
		/// </summary>
		/// <returns><c>true</c> if has choice the specified choice; otherwise, <c>false</c>.</returns>
		/// <param name="choice">Choice.</param>
		public bool HasChoice( Choices choice )
		{
			// Only the text decides whether a choice is set; an icon without text reads back as
			// unset.
			return !string.IsNullOrEmpty( choices[ ( int )choice ] );
		}
		
		/// <summary>
		/// Checks if choice is set and retrieves its content. If not set, content will comeback as empty string.
		/// </summary>
		/// <param name="choice">Choice.</param>
		/// <param name="value">Value.</param>
		public void GetChoice( Choices choice, ref string value )
		{
			// Unlike GetPage, this always writes the out value, returning empty when unset.
			value = HasChoice( choice ) ? choices[ ( int )choice ] : string.Empty;
		}
		
		/// <summary>
		/// Checks if choice is set and retrieves its contents as "content + icon". Content/Icon will be empty as 
		/// default  value if hasn't been set yet.
		/// </summary>
		/// <param name="choice">Choice.</param>
		/// <param name="value">Value.</param>
		/// <param name="icon">Icon.</param>
		public void GetChoice( Choices choice, ref string value, ref string icon )
		{
			value = HasChoice( choice ) ? choices[ ( int )choice ] : string.Empty;
			icon = HasChoice( choice ) ? choicesIcons[ ( int )choice ] : string.Empty;
		}
		
		/// <summary>
		/// Retrieves the choice as "content + icon" and also assigns default values to them (if it hasn't been set).
		/// </summary>
		/// <param name="choice">Choice.</param>
		/// <param name="value">Value.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <param name="defaultIcon">Default icon.</param>
		public void TryGetChoice( Choices choice, ref string value, ref string icon, string defaultValue, string defaultIcon )
		{
			// The defaults apply only when the text is unset; an icon stored next to set text is
			// returned even if it is empty.
			value = HasChoice( choice ) ? choices[ ( int )choice ] : defaultValue;
			icon = HasChoice( choice ) ? choicesIcons[ ( int )choice ] : defaultIcon;
		}
		
		/// <summary>
		/// Sets a page (with only description) to show.
		/// Title: Previous defined ... or "" if it's the first page.
		/// Description: The text shown in the page at all screen resolutions level.
		/// Icon: Not used.
		/// </summary>
		/// <param name="description">Description.</param>
		public void SetPage( string description )
		{
			// Reuses the last stored title, which is already localized, so it goes through GetText
			// a second time; on the first page the title is empty.
			SetPage( titles.Count > 0 ? titles[ titles.Count - 1 ] : string.Empty, description, string.Empty );
		}
		
		/// <summary>
		/// Sets a page (title and description) to show.
		/// Title: The title of the page at all screen resolutions.
		/// Description: The text shown in the page at all screen resolutions level.
		/// Icon: Not used.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		public void SetPage( string title, string description )
		{
			SetPage( title, description, string.Empty );
		}
		
		/// <summary>
		/// Sets a page (title, description and icon) to show.
		/// Title: The title of the page at all screen resolutions.
		/// Description: The text shown in the page at all screen resolutions level.
		/// Icon: An icon shown at source image resolution. Avoid high-dimensions pictures.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		public void SetPage( string title, string description, string icon )
		{
			SetPage( title, description, icon, string.Empty );
		}
		
		/// <summary>
		/// Sets a page to show with title, description, icon and an atlas id that could change the text properties (size, position, style, ...).
		/// Title: The title of the page at all screen resolutions.
		/// Description: The text shown in the page at all screen resolutions level.
		/// Icon: An icon shown at source image resolution. Avoid high-dimensions pictures.
		/// Atlas Id: Some text properties associated with this atlas name.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="atlasId">Atlas identifier.</param>
		public void SetPage( string title, string description, string icon, string atlasId )
		{
			SetPage( title, description, icon, atlasId, string.Empty );
		}
		
		/// <summary>
		/// Sets a page to show with title, description, icon, atlas ide and an extra title (a traditional mouse-over popup)
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="atlasId">Atlas identifier.</param>
		/// <param name="popupText">Popup text.</param>
		public void SetPage( string title, string description, string icon, string atlasId, string popupText )
		{
			// Title and description are localized when added, icon and atlas id are kept as given.
			titles.Add( LanguageTagManager.Instance().GetText( title ) );
			descriptions.Add( LanguageTagManager.Instance().GetText( description ) );
			icons.Add( icon );
			atlases.Add( atlasId );
			// The popup is one value for the whole customization: each SetPage overwrites it, so
			// the last page added wins, and every shorter overload resets it to empty.
			titlePopup = popupText;
		}
		
		/// <summary>
		/// Gets the total page count.
		/// </summary>
		/// <value>The page count.</value>
		public int PageCount
		{
			// Counts descriptions, which always match titles in length.
			get { return descriptions.Count; }
		}
		
		/// <summary>
		/// Gets page a defined page.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		public void GetPage( int pageIndex, ref string title, ref string description )
		{
			// An out-of-range index leaves the ref arguments unchanged, so callers should preset
			// them to a fallback.
			if ( pageIndex >= 0 && pageIndex < titles.Count )
			{
				title = titles[ pageIndex ];
				description = descriptions[ pageIndex ];
			}
		}
		
		/// <summary>
		/// Gets page a defined page.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		public void GetPage( int pageIndex, ref string title, ref string description, ref string icon  )
		{
			if ( pageIndex >= 0 && pageIndex < titles.Count )
			{
				title = titles[ pageIndex ];
				description = descriptions[ pageIndex ];
				icon = icons[ pageIndex ];
			}
		}
		
		/// <summary>
		/// Gets page a defined page.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="atlasId">Identifier for page atlas</param>
		public void GetPage( int pageIndex, ref string title, ref string description, ref string icon, ref string atlasId )
		{
			if ( pageIndex >= 0 && pageIndex < titles.Count )
			{
				title = titles[ pageIndex ];
				description = descriptions[ pageIndex ];
				icon = icons[ pageIndex ];
				atlasId = atlases[ pageIndex ];
			}
		}
		
		/// <summary>
		/// Gets page a defined page.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="atlasId">Identifier for page atlas</param>
		/// <param name="textPopup">Text popup (traditional title)</param>
		public void GetPage( int pageIndex, ref string title, ref string description, ref string icon, ref string atlasId, ref string textPopup )
		{
			if ( pageIndex >= 0 && pageIndex < titles.Count )
			{
				title = titles[ pageIndex ];
				description = descriptions[ pageIndex ];
				icon = icons[ pageIndex ];
				atlasId = atlases[ pageIndex ];
				// Every page returns the same popup text, the one from the last SetPage.
				textPopup = titlePopup;
			}
		}
		
		/// <summary>
		/// Gets page a defined page only icon.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="icon">Icon.</param>
		public void GetPageIcon( int pageIndex, ref string icon )
		{
			// Bounds-checked against icons, which always has the same length as titles.
			if ( pageIndex >= 0 && pageIndex < icons.Count )
			{
				icon = icons[ pageIndex ];
			}
		}
		
		/// <summary>
		/// Gets page a defined page only icon.
		/// </summary>
		/// <param name="pageIndex">Page index.</param>
		/// <param name="icon">Icon.</param>
		/// <param name="atlasId">Atlas id.</param>
		public void GetPageIcon( int pageIndex, ref string icon, ref string atlasId )
		{
			if ( pageIndex >= 0 && pageIndex < icons.Count )
			{
				icon = icons[ pageIndex ];
				atlasId = atlases[ pageIndex ];
			}
		}
	}
	
	/// <summary>
	/// Contains all information related to your Life Event. It acts as a container for all customized stuff and some
	/// choices assigned to that.
	/// </summary>
	/// <remarks>How to use:
	/// <para>Call the constructor with optional parameters to initializeDefault..</para>
	/// <para>Create an EventCustomization instance that process the "gift" of the Life Event. Don't forget, you can easy
	/// create multiple pages of information using EventCustomization methods.</para>	
	/// <para>Create your WeeklyEvent or YearlyEvent to launch your Life Event.</para> 
	/// </remarks>
	public class LifeEventInfo
	{
		public readonly EventCustomization Customization;
		public readonly LifeEventChoice[] Choices;
		/// <summary>
		/// The params array is copied into a new array, so later changes to the caller's array do
		/// not reach Choices; passing null explicitly throws on choices.Length.
		/// </summary>
		public LifeEventInfo( EventCustomization customization , params LifeEventChoice[] choices )
		{
			this.Customization = customization;
			
			Choices = new LifeEventChoice[ choices.Length ];
			for ( int i = 0 ; i < choices.Length ; i++ )
			{
				Choices[i] = choices[i];
			}
		}
	}
}
