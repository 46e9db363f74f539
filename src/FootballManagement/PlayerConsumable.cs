namespace FootballManagement
{
    /// <summary>
    /// This structure is serialized to 16 byte. Do not alter the structure.
    /// If you need to change the structure, remember to change the PlayerProfilePackage size in version 2(client).
    /// </summary>
    public struct PlayerConsumable
    {
        /// <summary>
        /// Field order and types set the serialized layout, so add, remove or reorder nothing
        /// without updating the package size.
        /// </summary>
        public int id;
        public int numOwned;
        public int numUsesLeft;
        public bool equipped;
    }
}
