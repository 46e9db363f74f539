/*
 * Button behaviour that hides its object on Awake and, when invoked, opens the inventory closet
 * page by its name's hash code.
 */
using UnityEngine;
using UIMenu;
using FootballManagement;

public class InventoryClosetButtonTest : MonoBehaviour
{
    public InventoryClosetButtonTest()
    {
    }

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void activateInventoryClosetContent()
    {
        UIController.Menu.ShowContents(new int[] { "PageUIInventoryClosetContent".GetHashCode() });
    }
}
