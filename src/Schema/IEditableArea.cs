/*
 * Settings for editing an area: flags for editable position, rotation and scale, update vectors,
 * per-axis position locks and a forward display flag; internal to its assembly.
 */
using UnityEngine;

namespace Schema
{
    internal interface IEditableArea
    {
        bool EditPosition { get; set; }
        bool EditRotation { get; set; }
        bool EditScale { get; set; }
        Vector3 UpdatePosition { get; set; }
        Vector3 UpdateRotation { get; set; }
        bool LockPosAxeX { get; set; }
        bool LockPosAxeY { get; set; }
        bool LockPosAxeZ { get; set; }
        bool ShowForward { get; set; }
    }
}
