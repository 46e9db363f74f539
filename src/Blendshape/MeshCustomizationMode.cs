/*
 * Three modes for mesh customization: UseStandard, Create or UseExiting.
 */
namespace Blendshape
{
    public enum MeshCustomizationMode
    {
        UseStandard,
        Create,
        UseExiting
    }
}
