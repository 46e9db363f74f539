/*
 * Registers the newspaper events for matches, each in a club and a national variant with its own
 * id and page keys. Won-match events take a relation amount of 6 for a plain win, 7 for a win with
 * goals, and 10 for the second goals group. Lost-match events come either without amounts or with
 * -4 and -25. Match-man and MVP events take only pages. Every call passes string.Empty as the
 * second argument, and the locals are reassigned before each use.
 */
namespace LifeEventsConfigurators
{
    using FootballManagement;
    using LifeEvents;
    using NewsEvents;

    public class NewspaperEventsConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {
            string[] pagesText;
            float relGainAggregator; 
            float relLossAggregator;
            float relLossPerformer;

            //NEWS-001 Un nuevo partido ganado. Envidia en el vecindario
            pagesText = new string[] { "newsWonMatchClubPage1", "newsWonMatchClubPage2", "newsWonMatchClubPage3" };
            relGainAggregator = 6;
            // Passes, in order, the event id, string.Empty, relGainAggregator, the team type and
            // the page keys.
            RegisterEvent(new EventNewsWonMatch("newsWonMatchClub1", string.Empty, relGainAggregator, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsWonMatchNatPage1", "newsWonMatchNatPage2", "newsWonMatchNatPage3" };
            relGainAggregator = 6;
            RegisterEvent(new EventNewsWonMatch("newsWonMatchNat1", string.Empty, relGainAggregator, TeamType.National, pagesText), 0);


            //NEWS-001 Un nuevo partido perdido. Oportunidades para quedar en el foco de los medios
            pagesText = new string[] { "newsLostMatchClubPage1", "newsLostMatchClubPage2", "newsLostMatchClubPage3" };
            // This overload takes no amounts, unlike the score-loss calls below, which add
            // relLossAggregator and relLossPerformer.
            RegisterEvent(new EventNewsLostMatch("newsLostMatchClub1", string.Empty, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsLostMatchNatPage1", "newsLostMatchNatPage2", "newsLostMatchNatPage3" };
            RegisterEvent(new EventNewsLostMatch("newsLostMatchNat1", string.Empty, TeamType.National, pagesText), 0);

            //NEWS-002 Un nuevo partido ganado con goles. Envidia en el vecindario
            pagesText = new string[] { "newsWonMatchScoreClubPage1", "newsWonMatchScoreClubPage2", "newsWonMatchScoreClubPage3" };
            relGainAggregator = 7;
            RegisterEvent(new EventNewsWonMatch("newsWonMatchScoreClub1", string.Empty, relGainAggregator, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsWonMatchScoreNatPage1", "newsWonMatchScoreNatPage2", "newsWonMatchScoreNatPage3" };
            relGainAggregator = 7;
            RegisterEvent(new EventNewsWonMatch("newsWonMatchScoreNat1", string.Empty, relGainAggregator, TeamType.National, pagesText), 0);


            //GER-002 Goleada en Club
            pagesText = new string[] { "newsWonMatchScoreClubPageGroup2_1", "newsWonMatchScoreClubPageGroup2_2", "newsWonMatchScoreClubPageGroup2_3" };
            // This second goals group gets 10, more than the 7 of the first group. Its ids end in
            // 2, which keeps them distinct.
            relGainAggregator = 10;
            RegisterEvent(new EventNewsWonMatch("newsWonMatchScoreClub2", string.Empty, relGainAggregator, TeamType.Club, pagesText), 0);

            //GER-002 Goleada en National
            pagesText = new string[] { "newsWonMatchScoreNatPageGroup2_1", "newsWonMatchScoreNatPageGroup2_2", "newsWonMatchScoreNatPageGroup2_3" };
            relGainAggregator = 10;
            RegisterEvent(new EventNewsWonMatch("newsWonMatchScoreNat2", string.Empty, relGainAggregator, TeamType.National, pagesText), 0);

            pagesText = new string[] { "newsLostMatchScoreClubPage1"};
            // Score losses use a single page each and pass -4 before -25 for both club and
            // national.
            relLossAggregator = -4;
            relLossPerformer = -25;
            RegisterEvent(new EventNewsLostMatch("newsLostMatchScoreClub1", string.Empty, relLossAggregator, relLossPerformer, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsLostMatchScoreNatPage1" };
            relLossAggregator = -4;
            relLossPerformer = -25;
            RegisterEvent(new EventNewsLostMatch("newsLostMatchScoreNat1", string.Empty, relLossAggregator, relLossPerformer, TeamType.National, pagesText), 0);


            //NEWS-003 Un nuevo partido ganado por el jugador. Envidia en el vecindario
            pagesText = new string[] { "newsMatchManClubPage1" };
            // Match-man events pass no amounts, only the id, string.Empty, the team type and a
            // single page key.
            RegisterEvent(new EventMatchMan("newsMatchManClub1", string.Empty, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsMatchManNatPage1" };
            RegisterEvent(new EventMatchMan("newsMatchManNat1", string.Empty, TeamType.National, pagesText), 0);


            //NEWS-004 Un nuevo partido ganado por el jugador. Envidia en el vecindario
            pagesText = new string[] { "newsMVPWonClubPage1" };
            // MVP events follow the same shape as the match-man pair, with their own ids and
            // pages.
            RegisterEvent(new EventNewsMVPWonMatch("newsMVPWonClub1", string.Empty, TeamType.Club, pagesText), 0);

            pagesText = new string[] { "newsMVPWonNatPage1" };
            RegisterEvent(new EventNewsMVPWonMatch("newsMVPWonNat1", string.Empty, TeamType.National, pagesText), 0);

        }
    }
}
