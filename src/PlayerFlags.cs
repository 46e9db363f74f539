/// <summary>
/// Bit values 1, 2 and 4 that can be OR-ed; zero is unnamed.
/// </summary>
public enum PlayerFlags
{
    Auto = 0x01,
    Cpu = 0x02,
    Human = 0x04
}
