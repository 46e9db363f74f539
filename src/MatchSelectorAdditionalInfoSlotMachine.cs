/*
 * Panel that shows, on activation, how many event tickets the player holds and flags a
 * notification when there is at least one.
 */
using UnityEngine;

public class MatchSelectorAdditionalInfoSlotMachine : MatchSelectorAdditionalInfo
{
    [SerializeField]
    UILabel labelNumTicket;

    [SerializeField]
    Animation animNotification;

    public override void OnActivate()
    {
        var consumable = GameLogic.GameInfo.GetConsumable( "eventTicket".GetHashCode() );

        var numTicket = GameLogic.GameInfo.GetNumConsumable( consumable );

        labelNumTicket.text = ( numTicket.ToString() + " x" );

        // With 3 tickets the label reads "3 x" and the notification is shown and played. With 0 it
        // reads "0 x" and the notification is hidden and stopped.
        animNotification.gameObject.SetActive( numTicket > 0 );

        if ( numTicket > 0 )
        {
            animNotification.Play();
        }
        else
        {
            animNotification.Stop();
        }
    }

    public override void OnDeactivate()
    {
        
    }
}
