/*
 * Disciplinary counters for one confederation, identified by its type plus its id and held by
 * value.
 */
using FootballManagement;

namespace FootballManagement
{
    public struct ConfederationSanction
    {
        public ConfederationType confederationType;
        public int confederationId;
        public int yellowCards;
        public int recidivism;
        public int disqualifications;
    }
}
