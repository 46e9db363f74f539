/*
 * The shared base for single ticket quests. It holds the title key and builds the full title from
 * a localized prefix plus the localized key. The other members return empty text or false until a
 * subclass overrides them.
 */
using UIMenu;
using UnityEngine;

public abstract class TicketQuestBase
{
    protected string titleKey;

    public string GetQuestTitle()
    {
        // With an empty titleKey, only the prefix plus whatever GetText returns for the empty key
        // is shown.
        return LanguageLabelManager.Instance().GetText("PopupEventQuestTitle") + LanguageLabelManager.Instance().GetText(titleKey);
    }

    public virtual string GetShortQuestTitle()
    {
        return string.Empty;
    }

    public virtual string GetQuestDescriptionFailure()
    {
        return string.Empty;
    }

    public virtual bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
    {
        return false;
    }
}
