/// <summary>
/// Sound settings held by value, so assignment copies all five fields.
/// </summary>
public struct AudioDefinition
{
    public string id;
    public string audioGroupId;
    public float volumeOffset;
    public bool loop;
    public bool synch;
}
