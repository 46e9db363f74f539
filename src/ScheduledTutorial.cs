using GameModes;
using UnityEngine;
using FootballManagement;
using GameLogic;
using LifeEvents;

/// <summary>
/// Scheduled tutorial.
/// Describes the scheduled tutorial data.
/// </summary>
public class ScheduledTutorial
{
	/// <summary>
   /// The static reference to the singleton object.
   /// </summary>
   static ScheduledTutorial instance=null;

   /// <summary>
    /// Structure containing all the information for a scheduled tutorial.
    /// </summary>
   public struct ScheduledTutorialData
   {
       public int id;
       public Player mainPlayer;
       public Team mainTeam;
       public Team adversaryTeam;
       public SoccerDirectorData.PhaseProgram phaseProgram;
       public LifeEventsConfigurator eventsConfigurator;
   }

	/// <summary>
	/// Scheduled tutorial data.
	/// Contains all the information about the scheduled tutorial.
	/// </summary>
    ScheduledTutorialData tutorial;

	/// <summary>
	/// Scheduled.
	/// Controls if the object is already scheduled for using it.
	/// </summary>
    bool scheduled;

	/// <summary>
	/// Initializes a new instance of the <see cref="ScheduledTutorial"/> class and sets
	/// scheduled flag to false. We avoid null pointer when trying to read data inside a void object.
	/// Constructor is private because is a singleton.
	/// </summary>
    private ScheduledTutorial()
    {
        scheduled = false; // We avoid null pointer when trying to read data inside a void object
    }

	/// <summary>
	/// Gets the singleton ScheduledTutorial instance.
	/// </summary>
	/// <value>The instance.</value>
   public static ScheduledTutorial Instance
   {
       get
       {
          if(instance == null)
          {
              instance = new ScheduledTutorial();
          }
          return instance;
      }
   }

	/// <summary>
	/// Schedules the tutorial.
	/// CalledOnce from the GUI, creates the scheduled training object
	/// and initializes all the components needed for playing a tutorial.
	/// After creating the object, starts the game with the tutorial game mode.
	/// </summary>
	/// <param name="tutorialId">Tutorial ID.</param>
   public void ScheduleTutorial(int tutorialId)
   {
       // A fresh struct for each schedule.
       tutorial = new ScheduledTutorialData();

       tutorial.id = tutorialId;

       tutorial.mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
       // Without a club, the tutorial player team is used; trainings fall back to the training
       // team instead.
       tutorial.mainTeam = (ManagementDataManager.GetInstance().MainPlayer.Club != null) ? ManagementDataManager.GetInstance().MainPlayer.Club : ManagementDataManager.GetInstance().GetTeamById (StaticConf.Management.Team.TutorialPlayerTeamId, TeamNotFoundReaction.LoadTeamsAsset);
       // Same CPU team the trainings use, but its skills are not zeroed here.
       tutorial.adversaryTeam = ManagementDataManager.GetInstance().GetTeamById (StaticConf.Management.Team.TutorialCpuTeamId, TeamNotFoundReaction.LoadTeamsAsset);

       // tutorialId does not change the program: every id gets the same seven entries. Only the
       // configurator uses the id.
       tutorial.phaseProgram = GetTutorialProgram(tutorialId);
       tutorial.eventsConfigurator = GetTutorialEventsConfigurator(tutorialId);

       // Set only after the program and the configurator are built.
       scheduled = true;
   }

	/// <summary>
	/// Exits the tutorial.
	/// Activates the scheduled flag to false.
	/// </summary>
   public void ExitTutorial()
   {
       // The tutorial data is kept; scheduling again replaces it.
       scheduled = false;
   }

	/// <summary>
   /// Gets if the tutorial is scheduled.
	/// </summary>
	/// <value><c>true</c> if is tutorial is scheduled; otherwise, <c>false</c>.</value>
   public bool IsTutorialScheduled
   {
       get
       {
           return scheduled;
       }
   }

	/// <summary>
	/// Gets the tutorial.
	/// Access to the current data of a tutorial. The consistency of this data is not granted
	/// if no tutorial has been scheduled first.
	/// </summary>
	/// <value>The tutorial.</value>
   public ScheduledTutorialData Tutorial
   {
       get
       {
           return tutorial;
       }
   }

	/// <summary>
	/// Gets the tutorial program data given its ID.
	/// </summary>
	/// <returns>The tutorial data.</returns>
	/// <param name="tutorialId">Tutorial ID.</param>
	SoccerDirectorData.PhaseProgram GetTutorialProgram(int tutorialId)
	{
		var program = new SoccerDirectorData.PhaseProgram();

		// Seven entries in order: three shots, three passes, then a final shot. The third argument
		// runs 0, 0, 0, 1 for shoot and 0, 1, 2 for pass.
		program.AddProgram(20, "tutorial_shoot".GetHashCode(), 0); // first tutorial shot

		program.AddProgram(20, "tutorial_shoot".GetHashCode(), 0); // second tutorial shot
			
		// From here on, each entry lists an expected outcome and a step tag, step0 to step4 in
		// order.
		program.AddProgram(20, "tutorial_shoot".GetHashCode(), 0,
			new int[] { MatchSimulator.StaticConf.ID.Outcome.goal }, null, new string[] { "step0" }); // third tutorial shot

		program.AddProgram(20, "tutorial_pass".GetHashCode(), 0,
			new int[] { MatchSimulator.StaticConf.ID.Outcome.advance_pitch }, null, new string[] { "step1" });
			
		program.AddProgram(20, "tutorial_pass".GetHashCode(), 1,
			new int[] { MatchSimulator.StaticConf.ID.Outcome.advance_pitch }, null, new string[] { "step2" });
		
		program.AddProgram(20, "tutorial_pass".GetHashCode(), 2,
			new int[] { MatchSimulator.StaticConf.ID.Outcome.advance_pitch }, null, new string[] { "step3" });
			
		program.AddProgram(20, "tutorial_shoot".GetHashCode(), 1,
			new int[] { MatchSimulator.StaticConf.ID.Outcome.goal }, null, new string[] { "step4" });

		return program;
	}

	/// <summary>
	/// Gets the predefined tutorial's events configurator.
	/// </summary>
	/// <returns>The tutorial events script.</returns>
	/// <param name="tutorialId">Tutorial ID.</param>
	LifeEventsConfigurator GetTutorialEventsConfigurator(int tutorialId)
	{
		// A new configurator is built on every call.
		return new LifeEventsMatchEventsConfigurator(tutorialId);
	}
}
