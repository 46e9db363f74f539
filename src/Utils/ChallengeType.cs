/*
 * Challenge kinds: UNDEFINED is 0, MATCH is 1, and the three named challenges are 2 to 4.
 */
using StaticConf;

namespace Utils
{
    public enum ChallengeType {
        UNDEFINED = 0,
        MATCH = 1,
        TENPINCHALLENGE = 2,
        BASKETCHALLENGE = 3,
        CROSSBARCHALLENGE = 4
    }
}
