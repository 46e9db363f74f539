/*
 * Zero-based item kinds; Drink is 7 here but 1 in ConsumableType, so don't cast between the two
 * enums.
 */
namespace FootballManagement
{
    public enum ItemType {
        House,
        Car,
        Boat,
        Accessory,
        Watch,
        Jet,

        Feature,
        Drink,
        Medikit,
        FootballShoes,
        KinesioTaping,
        ShinGuards,
        Legwarmers,
        ThermalShirt,
        Ticket
    }
}
