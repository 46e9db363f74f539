namespace Blendshape
{
    /// <summary>
    /// Index of a customizable player mesh in the per-part arrays (body first, then head).
    /// </summary>
    public enum MeshId
    {
        Body,
        Head
    }
}
