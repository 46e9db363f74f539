/*
 * Data access policy: ReadWrite at zero, or ReadOnly.
 */
using Multiplayer;
using Multiplayer.Policy;

namespace Multiplayer.Policy
{
    public enum PolicyType
    {
        ReadWrite = 0,
        ReadOnly
    }
}
