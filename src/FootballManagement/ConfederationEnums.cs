/*
 * Confederation levels, football confederations and country zones, each numbered from 1, so zero
 * is unnamed in all three.
 */
namespace FootballManagement
{
    public enum ConfederationType
    {
        NationalFederation = 1,
        ContinentalConfederation = 2,
        WorldConfederation = 3
    }

    public enum FootballConfederation
    {
        Global = 1,
        AFC = 2,
        CAF = 3,
        CONCACAF = 4,
        CONMEBOL = 5,
        OFC = 6,
        UEFA = 7
    }

    public enum CountryZone
    {
        None = 1,
        WestAsia = 2,
        EastAsia = 3,
        SouthCentralAsia = 4
    }
}
