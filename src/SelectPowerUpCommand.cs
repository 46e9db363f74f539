/*
 * Shows the power-up selector page, ends the command at once, and leaves two callbacks behind to
 * handle the player's input. Pressing a page button hides the page and writes the chosen power-up
 * into the ShootParam in parameters. Touching the input direction viewer hides the page and
 * removes that touch handler. The page is named by the hash code of its content name in each show
 * and hide call.
 */
using UnityEngine;

public class SelectPowerUpCommand : BaseCommand
{
    InputDirectionViewer inputDirectionViewer;

    public int neededPoint = 5;


    public static SelectPowerUpCommand Create()
    {
        return ScriptableObject.CreateInstance<SelectPowerUpCommand>();
    }

    void ActivatePowerUpContent( UIMenu.PagePowerUpSelectorContent page )
    {
        inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>( StaticConf.GameComponentsID.InputDirection );
        // Plain assignment, so each activation replaces any handler set on the page before.
        page.ButtonPressed = PowerUpSelectedContent;

        // This handler is removed only in HidePowerUp; picking a power-up hides the page but
        // leaves the subscription in place.
        inputDirectionViewer.Touched += HidePowerUp;
        UIController.Menu.ShowContents(new int[] { "PagePowerUpSelectorContent".GetHashCode() });

    }

    protected override void Execute_pv()
    {
        ActivatePowerUpContent(UIController.Menu.GetMenuContent<UIMenu.PagePowerUpSelectorContent>( "PagePowerUpSelectorContent".GetHashCode() ));
        
        // Ending here means the selection arrives later through the callbacks, after this command
        // has already reported completion.
        commandEndCallback();
    }

    void PowerUpSelectedContent( ShootPowerUp powerUp )
    {
        UIController.Menu.HideContents(new int[] { "PagePowerUpSelectorContent".GetHashCode() });
        PowerUpSelected(powerUp);
    }

    void PowerUpSelected(ShootPowerUp powerUp)
    {
        ShootParam param = (this.parameters as ShootParam);

        param.powerUpSelected = powerUp;
    }

    void HidePowerUp()
    {
        inputDirectionViewer.Touched -= HidePowerUp;
        UIController.Menu.HideContents(new int[] { "PagePowerUpSelectorContent".GetHashCode() });

    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
