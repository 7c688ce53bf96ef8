/*
 * Pushes the r, g, b and a fields into the required UIWidget's color every frame, so animating
 * these floats or calling SetColor recolors the widget.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class NGUIColorWrapper : MonoBehaviour
{
    private UIWidget mWidget;
    public float r = 1;
    public float g = 1;
    public float b = 1;
    public float a = 1;

    void Awake()
    {
        mWidget = GetComponent<UIWidget>();
    }

    void Update()
    {
        mWidget.color = new Color(r, g, b, a);
    }

    public void SetColor(Color clr)
    {
        r = clr.r;
        g = clr.g;
        b = clr.b;
        a = clr.a;
    }
}
