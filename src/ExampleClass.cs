/*
 * On pointer hover, tells the title menu to show file info for this entry's index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExampleClass : MonoBehaviour, IPointerEnterHandler
{
    public TitleScreen menu;
    public int index;
    public void OnPointerEnter(PointerEventData eventData)
    {
        menu.UpdateFileInfo(index);
    }
}
