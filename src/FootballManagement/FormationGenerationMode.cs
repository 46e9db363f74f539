/*
 * Real formation generation versus preview; the first is explicitly 1, the second 2.
 */
using FootballManagement;

namespace FootballManagement
{
    public enum FormationGenerationMode
    {
        ActualFormationGeneration = 1,
        FormationPreview
    }
}
