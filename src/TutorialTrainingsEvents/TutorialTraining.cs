/*
 * Shows a one-page training tutorial whose event id also serves as a tag that picks the icon, the
 * page text keys and the local preference. SetCustomization maps the tag to an icon and sprite
 * atlas and builds the keys tutorial_<tag>_title and tutorial_<tag>. The requirements need the
 * tutorial_<tag> preference to be absent and use the same string as the tutorial match tag.
 * Confirming creates that preference and disables the event.
 */
using LifeEvents;
using System;

namespace TutorialTrainingsEvents
{
    public class TutorialTraining : SoccerLifeEvent
    {
        private const LifeEventStyle eventStyle = LifeEventStyle.TrainTutorial;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private string requiredTag = string.Empty;

        public TutorialTraining(string eventId) : base(eventId, eventStyle, eventType, eventChoice)
        {
            requiredTag = eventId;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            string icon = string.Empty, spriteAtlas = string.Empty;
            // This is checked before the named skills, and it uses the same power-feat icon and
            // atlas as powerFeat.
            if (requiredTag.Equals(StaticConf.Management.Training.BonusStageSchema))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.PowerFeatIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.PowerFeatAtlas;
            }
            else if (requiredTag.Equals("endurance") || requiredTag.Equals("enduranceFeat"))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.EnduranceIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.EnduranceAtlas;
            }
            else if (requiredTag.Equals("technique") || requiredTag.Equals("techniqueFeat"))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.TechniqueIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.TechniqueAtlas;
            }
            else if (requiredTag.Equals("control") || requiredTag.Equals("controlFeat"))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.ControlIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.ControlAtlas;
            }
            else if (requiredTag.Equals("power"))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.PowerIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.PowerAtlas;
            }
            else if (requiredTag.Equals("powerFeat"))
            {
                icon = StaticConf.AtlasTextureName.TrainTutorial.PowerFeatIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.PowerFeatAtlas;
            }
            else
            {
                // Any tag not matched above falls back to the vision art, including unknown tags.
                icon = StaticConf.AtlasTextureName.TrainTutorial.VisionIcon;
                spriteAtlas = StaticConf.AtlasTextureName.TrainTutorial.VisionAtlas;
            }

            // For the tag endurance, this gives the title key tutorial_endurance_title and the
            // text key tutorial_endurance.
            customization.SetPage("tutorial_" + requiredTag + "_title", "tutorial_" + requiredTag, icon, spriteAtlas);     
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // SetOk writes this same tutorial_<tag> string, so once the tutorial is confirmed this
            // requirement fails.
            requirements.LocalPrefNotExists = "tutorial_" + requiredTag;
            requirements.TutorialMatchTag = "tutorial_" + requiredTag;
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.CreateLocalPref = "tutorial_" + requiredTag;
            enabled = false;
        }
    }
}
