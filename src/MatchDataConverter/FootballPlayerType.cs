/*
 * Who controls a player in match data; Unknown is zero, the default.
 */
namespace MatchDataConverter {
	public enum FootballPlayerType {
		Unknown,
		CPU,
		LocalHuman,
		RemoteHuman
	}
}
