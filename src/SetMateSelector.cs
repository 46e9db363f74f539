using UnityEngine;
using ObjectsPool;

/// <summary>
/// Shows or hides every mate marker according to activate.
/// </summary>
public class SetMateSelector : BaseCommand
{
    [SerializeField]
    private bool activate;


    public static SetMateSelector Create()
    {
        return ScriptableObject.CreateInstance<SetMateSelector>();
    }

    protected override void Execute_pv()
    {
        // Hidden markers are listed too, so a hide followed by a show shows them again.
        System.Collections.Generic.List<GameObject> goList = MatchResourcesManager.Instance.GetAllObjectsByTag("MateSelector");

        for (int i = 0; i < goList.Count; i++)
        {
            ManagedObject.SetActive(goList[i], activate);
        }

        MatchResourcesManager.Instance.ReleaseObject(goList.ToArray());

        commandEndCallback();
    }


    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
