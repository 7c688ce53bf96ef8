/*
 * Moves a UI element once, at Start, toward a screen edge or corner by the dock offset that
 * UIUtility reports, less a small margin. The direction comes from m_eTYpe, set in the inspector;
 * None leaves the element in place. Later changes to the dock offset are not applied, since the
 * move runs only in Start.
 */
using UnityEngine;

public class UIAutoPosition : MonoBehaviour {

    public enum EPosType
    {
        None        = 0,
        Left        = 1,
        Right       = 2,
        Up          = 3,
        Down        = 4,
        LeftUP      = 5,
        LeftDown    = 6,
        RightUp     = 7,
        RightDown   = 8,

    }

    /// <summary>
    /// Margins held back from the dock offset, so the element stops just short of the full shift.
    /// </summary>
    private float OffsetX = 6;
    private float OffsetY = 3;

    public EPosType m_eTYpe;


	void Start () 
    {
        switch (m_eTYpe)
        {
            case EPosType.Left:
                // With a dock offset of 40, this moves the element 34 units left; Right adds the
                // same amount.
                gameObject.transform.localPosition -= new Vector3(UIUtility.GetDockOffsetX() - OffsetX, 0, 0);
                break;
            case EPosType.Right:
                gameObject.transform.localPosition += new Vector3(UIUtility.GetDockOffsetX() - OffsetX, 0, 0);
                break;
            case EPosType.Up:
                gameObject.transform.localPosition += new Vector3(0, UIUtility.GetDockOffsetY() - OffsetX, 0);
                break;
            case EPosType.Down:
                gameObject.transform.localPosition -= new Vector3(0, UIUtility.GetDockOffsetY() - OffsetX, 0);
                break;
            case EPosType.LeftUP:
                // Subtracting a vector whose y is negated moves x left and y up. LeftDown keeps y
                // positive, so that element moves down.
                gameObject.transform.localPosition -= new Vector3(UIUtility.GetDockOffsetX() - OffsetX, -(UIUtility.GetDockOffsetY() - OffsetY), 0);
                break;
            case EPosType.LeftDown:
                gameObject.transform.localPosition -= new Vector3(UIUtility.GetDockOffsetX() - OffsetX, (UIUtility.GetDockOffsetY() - OffsetY), 0);
                break;
            case EPosType.RightUp:
                gameObject.transform.localPosition += new Vector3(UIUtility.GetDockOffsetX() - OffsetX, (UIUtility.GetDockOffsetY() - OffsetY), 0);
                break;
            case EPosType.RightDown:
                // RightDown mirrors LeftUP: x grows and y shrinks.
                gameObject.transform.localPosition += new Vector3(UIUtility.GetDockOffsetX() - OffsetX, -(UIUtility.GetDockOffsetY() - OffsetY), 0);
                break;
            default:
                break;
        }
	}
}
