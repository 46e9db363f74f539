/*
 * Starts a new game once the default clothing is ready. Execute disables UI colliders, deletes the
 * combined player data, attaches the shirt and shoe change handlers, and then sets both defaults.
 */
using UnityEngine;

public class NewGameCommand : GameCommand
{
    public NewGameCommand()
    {
     
    }

    public override void Execute()
    {
        UIController.Menu.DisableUIColliders ();
        
        PlayerManager.Instance.DeleteCombined();
        PlayerManager.Instance.Shirt.OnPlayerShirtChanged += HandleOnPlayerShirtChanged;
        PlayerManager.Instance.Shoes.OnPlayerShoesChanged += HandleOnPlayerShoesChanged;
        
        PlayerManager.Instance.Shirt.SetPlayerDefaultShirt();
        PlayerManager.Instance.Shoes.SetPlayerDefaultShoes();
    }
    
    void HandleOnPlayerShoesChanged(bool recycled)
    {
        GotoNewGame();       
    }

    void HandleOnPlayerShirtChanged(bool recycled)
    {
        GotoNewGame();        
    }
    
    void GotoNewGame()
    {
        // Either change event may arrive first, so the state change waits until neither item is
        // loading. Both handlers are then detached, which keeps the switch to new_game_menu from
        // repeating.
        if( !PlayerManager.Instance.Shirt.IsLoading && !PlayerManager.Instance.Shoes.IsLoading )
        {
	        PlayerManager.Instance.Shirt.OnPlayerShirtChanged -= HandleOnPlayerShirtChanged;
	        PlayerManager.Instance.Shoes.OnPlayerShoesChanged -= HandleOnPlayerShoesChanged;
            FSM.Instance.ChangeState( "new_game_menu" );        
        }
    }
}
