/*
 * Places the main camera each frame behind and above the GameObject this component sits on. It
 * eases the camera's height and field of view between a far and a near setting and turns its yaw
 * around that object. Two message listeners drive it; they are added in Start and removed in
 * OnDestroy. One listener picks near or far through m_bFarToNear, and the other sets
 * m_fTargetYRot. Update then eases height and FOV with SmoothDamp, steps m_fCurrentYRot toward the
 * target, positions the camera and aims it at a point above the object.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    private const float ms_fFOVMax = 60f;
    private const float ms_FOVMin = 30f;

    public float m_fCamHeightCur;
    public float m_fCamHeightMax = 3.72f;
    /// <summary>
    /// Multiplied with the rotated Vector3.forward, so a negative value puts the camera behind the
    /// object; at yaw 0 the offset is (0, 0, -6.2).
    /// </summary>
    public float m_fFollowMax = -6.2f;

    public float m_fCamHeightMin = 2f;
    public float m_fHeightChangeSpeed = 1f;
    public bool m_bFarToNear = false;

    // 当前的视角
    private float m_fFOVCur = ms_fFOVMax;

    public float m_fTargetYRot = 0;
    private float m_fCurrentYRot = 0;
    /// <summary>
    /// Yaw step in degrees per Update call. It is not scaled by Time.deltaTime, so the turning
    /// speed follows the frame rate.
    /// </summary>
    public float m_fDeltaRot = 1f;

    /// <summary>
    /// SmoothDamp keeps its velocity in these fields between frames, so they must persist for the
    /// easing to stay continuous.
    /// </summary>
    private float m_fFOVSmoothVel = 0;
    private float m_fHeightSmoothVel = 0;

	// Use this for initialization
	void Start () 
    {
        // The height starts at the far value, and the FOV field starts at ms_fFOVMax, so the
        // camera starts in the far setting.
        m_fCamHeightCur = m_fCamHeightMax;

        MessageHelper.AddListener<bool>(MessageName.MN_CameraMove, OnCameraMove);
        MessageHelper.AddListener<float>(MessageName.MN_SetCameraYRot, OnCameraYRot);

    }

    void OnDestroy()
    {
        MessageHelper.RemoveListener<bool>(MessageName.MN_CameraMove, OnCameraMove);
        MessageHelper.RemoveListener<float>(MessageName.MN_SetCameraYRot, OnCameraYRot);
    }

	// Update is called once per frame
	void Update () 
    {

        if (m_bFarToNear)
        {
            // The smooth time is the frame time times 10 times m_fHeightChangeSpeed. At 60 fps
            // with speed 1 that is about 0.167 s, so the easing takes longer at low frame rates.
            m_fCamHeightCur = Mathf.SmoothDamp(m_fCamHeightCur, m_fCamHeightMin,
                ref m_fHeightSmoothVel, Time.deltaTime * 10f * m_fHeightChangeSpeed);            
            m_fFOVCur = Mathf.SmoothDamp(m_fFOVCur, ms_FOVMin,
                ref m_fFOVSmoothVel, Time.deltaTime * 10f * m_fHeightChangeSpeed);
        }

        else
        {
            m_fCamHeightCur = Mathf.SmoothDamp(m_fCamHeightCur, m_fCamHeightMax,
                ref m_fHeightSmoothVel, Time.deltaTime * 10f * m_fHeightChangeSpeed);            
            m_fFOVCur = Mathf.SmoothDamp(m_fFOVCur, ms_fFOVMax,
                ref m_fFOVSmoothVel, Time.deltaTime  * 10f * m_fHeightChangeSpeed);
        }


        // Worked steps with current 0, target 2.5 and step 1: delta -2.5 gives sign +1, so the yaw
        // goes to 1 and then 2. Then delta -0.5 lies within the step and the yaw snaps to 2.5.
        if (m_fCurrentYRot != m_fTargetYRot)
        {
            float delta = m_fCurrentYRot - m_fTargetYRot;
            if (delta <= m_fDeltaRot && delta >= -m_fDeltaRot) {
                m_fCurrentYRot = m_fTargetYRot;
            }
            else
            {
                int sign = 1;
                if (delta > 0)
                    sign = -1;
                m_fCurrentYRot += sign * m_fDeltaRot;
            }
        }       

        Camera kCamera = Camera.main;
        if (kCamera != null){
            
            Vector3 vcPosOrigen = this.gameObject.transform.position;

            // Only yaw is applied, so the follow offset always stays on the horizontal plane.
            Quaternion rot = Quaternion.Euler(0f, m_fCurrentYRot, 0f);
            
            Vector3 vcMove = (rot) * Vector3.forward * m_fFollowMax;

            vcPosOrigen.y += m_fCamHeightCur;
            vcPosOrigen += vcMove;
            
            kCamera.transform.position = vcPosOrigen;

            Vector3 lookAt = this.gameObject.transform.position;
            // The camera aims 1.56 units above the object's pivot, not at the pivot itself.
            lookAt.y += 1.56f;
            kCamera.transform.LookAt(lookAt);
            
            kCamera.fieldOfView = m_fFOVCur;
        }        
	}

    private void SwitchToNear()
    {
        if (m_bFarToNear != true)
        {
            m_bFarToNear = true;
        }
    }

    private void SwitchToFar()
    {
        if (m_bFarToNear != false)
        {
            m_bFarToNear = false;
        }
    }

    private void OnCameraMove(bool bNear)
    {
        // Only the FOV velocity is reset on a switch; the height keeps its current SmoothDamp
        // velocity.
        m_fFOVSmoothVel = 0.0f;

        if (bNear)
        {
            SwitchToNear();
        }
        else
        {
            SwitchToFar();
        }
    }

    private void OnCameraYRot(float fTargetYRot)
    {
        m_fTargetYRot = fTargetYRot;
    }
}
