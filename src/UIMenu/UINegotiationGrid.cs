/*
 * Adds a way to destroy every UINegotiationElem under the grid immediately, not at the end of the
 * frame.
 */
namespace UIMenu
{
    public class UINegotiationGrid : UIGridFiller
    {
        public void CleanElems()
        {
            foreach(UINegotiationElem child in gameObject.GetComponentsInChildren<UINegotiationElem>())
            {
                DestroyImmediate(child.gameObject);
            }
        }
    }
}
