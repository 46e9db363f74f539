using System;
using System.Collections.Generic;
using UnityEngine;
using UIMenu;
using FootballManagement;
using GameModes;
using Utils;


namespace LifeEvents
{
    public abstract class LifeEvent
    {
        protected abstract LifeEventInfo CreateEventInfo();

        public readonly string EventID;
        /// <summary>
        /// Static counter shared by all events. Each construction takes the next value starting at
        /// 1, with no locking.
        /// </summary>
        private static int uidCounter = 0;
        public int EventUID{ get; private set; }

        private LifeEventStyle style;

        protected LifeEventBaseRequirements requirements;
        protected LifeEventBaseRequirements enablingRequirements;

        public bool enabled{ get; protected set; }

        private bool initialized;

        private LifeEvent nextChildEvent;
       	private List<LifeEvent> childEvents = new List<LifeEvent>();


        public LifeEvent(string eventId, LifeEventStyle eventstyle)
        {
            this.EventUID = ++uidCounter;
            this.EventID = eventId;
            this.style = eventstyle;

            // Order matters. IsEnabled reads enablingRequirements, so
            // CreateEnablingRequirements must run first. These virtual calls run
            // before derived constructor bodies, so overrides cannot rely on fields set there.
            CreateRequirements(out requirements);
            CreateEnablingRequirements(out enablingRequirements);

            // Evaluated once here. Afterwards only subclasses change enabled.
            enabled = IsEnabled();
        }

        ~LifeEvent()
        {
        }

        public LifeEventStyle Style
        {
            get { return this.style; }
        }

        public LifeEventStyle SetStyle
        {
            set { this.style = value; }
        }

        #region ChildsOperations
        protected void AddChildEvent(LifeEvent lifeEvent)
        {
            childEvents.Add(lifeEvent);
        }

        /// <summary>
        /// Linear search that returns the first child with a matching id, or null.
        /// </summary>
        public LifeEvent GetChildEvent(string eventId)
        {
            for(int i = 0; i < childEvents.Count; ++i)
            {
                if (childEvents[i].EventID == eventId)
                    return childEvents[i];
            }
            return null;
        }

        public LifeEvent NextChildEvent
        {
            get { return nextChildEvent; }
        }
        #endregion

        #region Requirements
        protected virtual void CreateRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        protected virtual void SetRequirements(ref LifeEventBaseRequirements requirements)
        {
        }

        protected virtual void CreateEnablingRequirements(out LifeEventBaseRequirements requirements)
        {
            requirements = null;
        }

        protected virtual void SetEnablingRequirements(ref LifeEventBaseRequirements requirements)
        {
        }

        public virtual bool IsAvailable()
        {
            // Requirements are reset and refilled on every call, so SetRequirements must set every
            // condition each time.
            SetupRequirements();
            return requirements != null ? enabled && requirements.Check() : enabled;
        }

        private void SetupRequirements()
        {
            if (requirements != null)
                requirements.Reset();
            SetRequirements(ref requirements);
        }

        private void SetupEnablingRequirements()
        {
            if (enablingRequirements != null)
                enablingRequirements.Reset();
            SetEnablingRequirements(ref enablingRequirements);
        }
        #endregion

        public LifeEventInfo GetInfo()
        {
            SetupRequirements();
            return CreateEventInfo();
        }

        public virtual void ApplyChoice(LifeEventChoice choice)
        {
            if (choice != null)
            {
                LifeEventModifiers.ApplyChoiceModifiers(choice.Info);

                nextChildEvent = null;
                // An empty nextEventId leaves nextChildEvent null, and so does an id with no
                // matching child.
                if (choice.nextEventId != string.Empty)
                {
                    nextChildEvent = GetChildEvent(choice.nextEventId);
                }
            }
        }

        protected virtual bool IsEnabled()
        {
            SetupEnablingRequirements();
            return enablingRequirements != null ? enablingRequirements.Check() : true;
        }

        public virtual void Reset()
        {
        }

        public void Initialize()
        {
            // Init runs at most once per instance.
            if (!initialized)
            {
                initialized = true;
                Init();
            }
        }

        protected virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}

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

namespace LifeEvents
{
    /// <summary>
    /// Static helpers that let life events read the main player's teams, contracts, last matches
    /// and end-of-competition data. Almost every getter goes through
    /// ManagementDataManager.GetInstance().MainPlayer, so a main player must exist before any of
    /// them is called.
    /// </summary>
    public static class LifeEventsUtils
    {
        /// <summary>
        /// Tag values come in pairs: the text to find, then its replacement. For example,
        /// ApplyTags("Go {team}!", "{team}", "Lions") gives "Go Lions!". The array must hold an
        /// even number of entries, because with an odd count the last tag has no replacement and
        /// the index read throws. Pairs are applied in order, so a later tag can match text
        /// inserted by an earlier replacement.
        /// </summary>
        public static string ApplyTags(string sentence, params string[] tagsValues)
        {
            int tagIndex = 0;
            int replacementIndex = 1;

            // tagIndex points at a tag and replacementIndex at its replacement, and both step by two.
            while(tagIndex < tagsValues.Length)
            {
                sentence = sentence.Replace(tagsValues[tagIndex], tagsValues[replacementIndex]);
                tagIndex += 2;
                replacementIndex += 2;
            }

            return sentence;
        }

        public static FootballManagement.PlayerContract GetPlayerClubContract()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract;
        }

        public static FootballManagement.PlayerContract GetPlayerNationalContract()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract;
        }

        public static FootballManagement.Team GetPlayerClubTeam()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club;
        }

        /// <summary>
        /// Returns the club only when it is a street or feeder-club team, and null otherwise. This
        /// is the exact complement of GetPlayerProfessionalTeam, apart from both returning null
        /// when there is no club.
        /// </summary>
        public static FootballManagement.Team GetPlayerStreetTeam()
        {
            FootballManagement.Team team = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club;

            if (team != null && (team.Data.Type == FootballManagement.TeamType.Street || team.Data.Type == FootballManagement.TeamType.FeederClub))
            {
                return team;
            }

            return null;
        }

        /// <summary>
        /// Any club type other than Street and FeederClub counts as professional.
        /// </summary>
        public static FootballManagement.Team GetPlayerProfessionalTeam()
        {
            FootballManagement.Team team = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club;

            if (team != null && team.Data.Type != FootballManagement.TeamType.Street && team.Data.Type != FootballManagement.TeamType.FeederClub)
            {
                return team;
            }

            return null;
        }

        public static FootballManagement.Team GetPlayerNationalTeam()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalTeam;
        }

        /// <summary>
        /// Per-match money from the signed club contract, or 0 when no contract is signed.
        /// </summary>
        public static int GetPlayerClubIncome()
        {
            if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract != null)
            {
                return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.matchMoney;
            }

            return 0;
        }

        public static int GetPlayerNationalIncome()
        {
            if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract != null)
            {
                return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract.Data.matchMoney;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 when the player owns no item of this type.
        /// </summary>
        public static int GetPlayerItemLevel(FootballManagement.ItemType itemType)
        {
            FootballManagement.PlayerItemData item = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.GetHighestLevelOwnedItem(itemType);

            return item != null ? item.Level : 0;
        }

        /// <summary>
        /// Favelas events are street-team events that start at league level 2. Plain street events
        /// start at level 1.
        /// </summary>
        public static void SetFavelasBaseRequirements(ref LifeEventDefaultRequirements requirements)
        {
            SetStreetBaseRequirements(ref requirements);
            requirements.InitialLeagueLevel = 2;
        }

        public static void SetStreetBaseRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.InvolvedTeam = GetPlayerClubTeam();
            requirements.InvolvedContract = GetPlayerClubContract();
            requirements.ProfessionalTeam = false;
            requirements.TeamType = FootballManagement.TeamType.Street;
            requirements.InitialLeagueLevel = 1;
        }

        /// <summary>
        /// The club and national setups leave InitialLeagueLevel as it was.
        /// </summary>
        public static void SetClubBaseRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.InvolvedTeam = GetPlayerClubTeam();
            requirements.InvolvedContract = GetPlayerClubContract();
            requirements.ProfessionalTeam = true;
            requirements.TeamType = FootballManagement.TeamType.Club;
        }

        public static void SetNationalBaseRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.InvolvedTeam = GetPlayerNationalTeam();
            requirements.InvolvedContract = GetPlayerNationalContract();
            requirements.ProfessionalTeam = true;
            requirements.TeamType = FootballManagement.TeamType.National;
        }

        /// <summary>
        /// Team types other than Street, Club and National, such as FeederClub, leave the
        /// requirements unchanged.
        /// </summary>
        public static void SetTeamRequirements(FootballManagement.TeamType teamType, ref LifeEventDefaultRequirements requirements)
        {
            if (teamType == FootballManagement.TeamType.Street)
            {
                SetStreetBaseRequirements(ref requirements);
            }
            else if (teamType == FootballManagement.TeamType.Club)
            {
                SetClubBaseRequirements(ref requirements);
            }
            else if (teamType == FootballManagement.TeamType.National)
            {
                SetNationalBaseRequirements(ref requirements);
            }
        }

        public static void SetTeamRequirements(SpecificTeamType teamType, ref LifeEventDefaultRequirements requirements)
        {
            if (teamType == SpecificTeamType.Suburbs)
            {
                SetFavelasBaseRequirements(ref requirements);
            }
            else if (teamType == SpecificTeamType.Street)
            {
                SetStreetBaseRequirements(ref requirements);
            }
            else if (teamType == SpecificTeamType.Club)
            {
                SetClubBaseRequirements(ref requirements);
            }
            else if (teamType == SpecificTeamType.National)
            {
                SetNationalBaseRequirements(ref requirements);
            }
        }

        /// <summary>
        /// Only Club and National are handled, and only these set InvolvedTeamIsValid. Club uses the
        /// club team and contract. Any other value leaves the requirements unchanged.
        /// </summary>
        public static void SetTeamRequirements(SpecificTeamMacroType macroType, ref LifeEventDefaultRequirements requirements)
        {
            if (macroType == SpecificTeamMacroType.Club)
            {
                requirements.InvolvedTeam = GetPlayerClubTeam();
                requirements.InvolvedContract = GetPlayerClubContract();
                requirements.InvolvedTeamIsValid = true;
            }
            else if (macroType == SpecificTeamMacroType.National)
            {
                requirements.InvolvedTeam = GetPlayerNationalTeam();
                requirements.InvolvedContract = GetPlayerNationalContract();
                requirements.InvolvedTeamIsValid = true;
            }

        }

        public static int GetPlayerLevel()
        {
            return GameLogic.GameInfo.PlayerLevel;
        }

        public static float GetPlayerEnergy()
        {
            return GameLogic.GameInfo.PlayerEnergy;
        }

        /// <summary>
        /// A home team id of 0 means no league match has been recorded, so the result is null. A
        /// draw also gives null, as described at GetWinner.
        /// </summary>
        public static FootballManagement.Team GetLastLeagueWinner()
        {
            if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastLeagueMatchConsequences.homeTeamId.teamId != 0)
            {
                FootballManagement.TeamMatchResult result = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastLeagueMatchConsequences.result;
                FootballManagement.TeamId homeTeamId = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastLeagueMatchConsequences.homeTeamId;
                FootballManagement.TeamId awayTeamId = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastLeagueMatchConsequences.awayTeamId;
                // The player is taken as home only when the recorded team id equals the home id.
                // Any other id is treated as away.
                bool playerIsHome = (homeTeamId.teamId == FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastLeagueMatchConsequences.teamId.teamId);
                return GetWinner(playerIsHome, homeTeamId, awayTeamId, result);
            }
            return null;
        }

        public static FootballManagement.Team GetLastInternationalWinner()
        {
            if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastNationalMatchConsequences.homeTeamId.teamId != 0)
            {
                FootballManagement.TeamMatchResult result = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastNationalMatchConsequences.result;
                FootballManagement.TeamId homeTeamId = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastNationalMatchConsequences.homeTeamId;
                FootballManagement.TeamId awayTeamId = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastNationalMatchConsequences.awayTeamId;
                bool playerIsHome = (homeTeamId.teamId == FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastNationalMatchConsequences.teamId.teamId);
                return GetWinner(playerIsHome, homeTeamId, awayTeamId, result);
            }
            return null;
        }

        /// <summary>
        /// The result is read from the player's side. Won returns the player's team and Lost
        /// returns the rival. Any other result returns null.
        /// </summary>
        private static FootballManagement.Team GetWinner(bool playerIsHome, FootballManagement.TeamId homeTeamId, FootballManagement.TeamId visitorsTeamId, FootballManagement.TeamMatchResult result)
        {
            FootballManagement.TeamId playerTeamId;
            FootballManagement.TeamId rivalTeamId;

            if (playerIsHome)
            {
                playerTeamId = homeTeamId;
                rivalTeamId = visitorsTeamId;
            }
            else
            {
                playerTeamId = visitorsTeamId;
                rivalTeamId = homeTeamId;
            }

            if (result == FootballManagement.TeamMatchResult.Won)
            {
                return FootballManagement.ManagementDataManager.GetInstance().GetTeamById(playerTeamId, FootballManagement.TeamNotFoundReaction.DoNothing);
            }
            else if (result == FootballManagement.TeamMatchResult.Lost)
            {
                return FootballManagement.ManagementDataManager.GetInstance().GetTeamById(rivalTeamId, FootballManagement.TeamNotFoundReaction.DoNothing);
            }

            return null;
        }

        /// <summary>
        /// Street and Club both read the club contract. Types without a case, such as FeederClub,
        /// return false. Being convocated means having at least one consecutive call-up.
        /// </summary>
        public static bool IsPlayerConvocated(FootballManagement.TeamType teamType)
        {
            bool isConvocated = false;

            switch(teamType)
            {
                case FootballManagement.TeamType.Street:
                    isConvocated = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract != null && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.NumConsecutiveConvocations > 0;
                    break;
                case FootballManagement.TeamType.Club:
                    isConvocated = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract != null && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.NumConsecutiveConvocations > 0;
                    break;
                case FootballManagement.TeamType.National:
                    isConvocated = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract != null && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract.NumConsecutiveConvocations > 0;
                    break;
            }

            return isConvocated;
        }

        public static bool IsPlayerMatchMan()
        {
            if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.homeTeamId.teamId != 0)
            {
                return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.performance.manOfTheMatch;
            }
            return false;
        }

        /// <summary>
        /// The sign of targetScore picks the test. A positive target means the score must be at
        /// least the target, and a negative one means the score must be at most its absolute value.
        /// For example, 7 passes for a score of 7.5, and -4 passes for a score of 3. A zero target,
        /// or no recorded match, returns false.
        /// </summary>
        public static bool PlayerPerformance(float targetScore)
        {
            float score;

            if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.homeTeamId.teamId != 0)
            {
                score = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.performance.score;

                if(targetScore >= MATH_CONSTANT.FLOAT_ZERO)
                {
                    return (targetScore > MATH_CONSTANT.FLOAT_ZERO && score >= targetScore);

                }
                else
                {
                    return (Mathf.Abs(targetScore) > MATH_CONSTANT.FLOAT_ZERO && score <= Mathf.Abs(targetScore));
                }
            }
            return false;
        }

        public static bool HavePlayerSuperCar()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(StaticConf.Management.PlayerItemsIds.Supercar);
        }

        /// <summary>
        /// Ranking[0] is the leader of the club's current league. It is compared with the club's
        /// complete id.
        /// </summary>
        public static bool IsTopOfLadder()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club != null && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.CurrentLeagueInstance.Ranking[0] == FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.Data.CompleteId;
        }

        /// <summary>
        /// The player must have a club, since Club is read without a null check.
        /// </summary>
        public static bool LostTwiceConsecutiveOrMore()
        {
            return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.NumConsecutiveLosses >= 2;
        }

        /// <summary>
        /// True only when the last ended match belonged to a clubs cup or a nations cup and was
        /// won. Returns false when the competition id is not found.
        /// </summary>
        public static bool WonCupMatch()
        {
            FootballManagement.CompetitionInstanceData competition = FootballManagement.ManagementDataManager.GetInstance().GetCompetitionInstanceById(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.competitionInstanceId);

            if (competition != null)
            {
                if (competition.Competition.MacroType == FootballManagement.CompetitionMacroType.ClubsCup || competition.Competition.MacroType == FootballManagement.CompetitionMacroType.NationsCup)
                {
                    return FootballManagement.ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.result == FootballManagement.TeamMatchResult.Won;
                }
            }

            return false;
        }

        public static bool IsWindEnabled()
        {
            if(WindConfigurator.WindSpeed > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An injury here means the player lacks the health to play.
        /// </summary>
        public static bool IsPlayerInjuried()
        {
            FootballManagement.Player player = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
			if (!player.Data.HasHealthToPlay)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These read values that other code stored in LifeEventsCache under fixed keys, and return
        /// an empty string when the key is absent. League and cup names are upper-cased, but the
        /// next-league name is not.
        /// </summary>
        public static string GetEndCompetitionLeagueName()
        {
            if (LifeEventsCache.KeyExists("end_of_league_competition"))
            {
                FootballManagement.CompetitionInstanceData competition = (FootballManagement.CompetitionInstanceData)LifeEventsCache.GetKey("end_of_league_competition");
                return competition.Competition.Name.ToUpper();
            }

            return string.Empty;
        }

        public static string GetEndCompetitionNextLeagueName()
        {
            if (LifeEventsCache.KeyExists("end_of_league_next_competition"))
            {
                FootballManagement.CompetitionData nextCompetition = (FootballManagement.CompetitionData)LifeEventsCache.GetKey("end_of_league_next_competition");
                return nextCompetition.Name;
            }

            return string.Empty;
        }

        public static string GetEndCompetitionCupName()
        {
            if (LifeEventsCache.KeyExists("end_of_cup_competition"))
            {
                FootballManagement.CompetitionInstanceData competition = (FootballManagement.CompetitionInstanceData)LifeEventsCache.GetKey("end_of_cup_competition");
                return competition.Competition.Name.ToUpper();
            }

            return string.Empty;
        }

        /// <summary>
        /// Needs both the competition and the team in the cache, and returns -1 when either one is
        /// missing.
        /// </summary>
        public static int GetEndCompetitionLeagueTeamRanking()
        {
            if (LifeEventsCache.KeyExists("end_of_league_competition") && LifeEventsCache.KeyExists("end_of_competition_team"))
            {
                FootballManagement.CompetitionInstanceData competition = (FootballManagement.CompetitionInstanceData)LifeEventsCache.GetKey("end_of_league_competition");
                FootballManagement.Team team = (FootballManagement.Team)LifeEventsCache.GetKey("end_of_competition_team");
                return competition.GetTeamRank(team.Data.CompleteId);
            }

            return -1;
        }

        public static string GetEndCompetitionTeamName()
        {
            if (LifeEventsCache.KeyExists("end_of_competition_team"))
            {
                FootballManagement.Team team = (FootballManagement.Team)LifeEventsCache.GetKey("end_of_competition_team");
                return team.Data.Name;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Custom life event
    /// Shows a message when a bought shop item has finished shipping.
    /// </summary>
    public class ShopItemShippingFinished : SoccerLifeEvent
    {
        public const string eventId = "EventShopItemShippingFinished";

        private const LifeEventStyle eventStyle = LifeEventStyle.CharacterWithChoose;
        private const SoccerLifeEvent.SoccerEventType eventType = SoccerLifeEvent.SoccerEventType.Default;
        private const SoccerLifeEvent.SoccerEventChoice eventChoice = SoccerLifeEvent.SoccerEventChoice.Single;

        public ShopItemShippingFinished()
            : base(eventId, eventStyle, eventType, eventChoice)
        {

        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("character_shopowner", LanguageLabelManager.Instance().GetText("ShippingFinishedMessageKey"), "character_shopowner", string.Empty, string.Empty);
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // The content id is the page name hashed with string.GetHashCode. The loading
            // behaviours build their ids the same way.
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
        }

        /// <summary>
        /// Shown only when the base conditions pass and at least one purchase has finished
        /// shipping.
        /// </summary>
        public override bool IsAvailable()
        {
            return base.IsAvailable() && HasItemShipped();
        }

        /// <summary>
        /// An item counts as shipped while it is still flagged as purchasing and has zero seconds
        /// left.
        /// </summary>
        private bool HasItemShipped()
        {
            List<FootballManagement.PurchasedPlayerItem> purchasedItems = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.GetPurchasingItems();

            for (int i = 0; i < purchasedItems.Count; i++)
            {
                FootballManagement.PurchasedPlayerItem item = purchasedItems[i];

                if (item.IsPurchasing && item.SecondsLeft == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The only choice simply finishes the player's purchasing items.
        /// </summary>
        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.FinishPurchasingItems();
        }
    }
}
