// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIDragPanelContents sits on items inside a draggable panel (or on a collider over it) and hands
// the presses and drags it gets on to draggablePanel, so dragging an item scrolls the panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Drag();
        }
    }
}
