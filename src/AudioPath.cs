/// <summary>
/// Empty class.
/// </summary>
public class AudioPath
{
}
