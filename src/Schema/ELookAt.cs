namespace Schema
{
    /// <summary>
    /// What the objects spawned in an area turn toward; the values index SchemaArea.lookAtTag.
    /// </summary>
    public enum ELookAt
    {
        Nothing = 0,
        Ball,
        Goalkeeper,
        Player
    }
}
