/*
 * Runs an intro once SetStartFlag is called. It plays the camera animation, switches on the
 * shadow, troop and fireball components under m_troopRoot, loads the login UI prefab when the
 * camera animation stops, and hides the troops a fixed time after starting.
 */
using UnityEngine;

public class SceneController : MonoBehaviour {

    public float m_triggerTime = 3f;
    public GameObject m_troopRoot;
    public Animation m_kAniMainCamera;

    private float m_tickedTime;
    private bool triggered;
    private bool m_bStartFlag = false;
    private bool m_bEndFlag = false;

    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_bStartFlag)
        {
            return;
        }

        // Runs once, on the first frame the camera animation is no longer playing.
        if (!m_bEndFlag && m_bStartFlag && !m_kAniMainCamera.isPlaying)
        {
            m_bEndFlag = true;
            ShowLoginUI();
        }
        // The timer stops after m_triggerTime + 2 seconds; with the default of 3, the troops are
        // hidden on the first frame past 5 seconds.
        if (m_tickedTime > m_triggerTime + 2f)
        {
            return;
        }
        m_tickedTime += Time.deltaTime;
        if (!triggered && m_tickedTime > m_triggerTime)
        {
            triggered = true;
        }
        if (triggered && m_tickedTime > m_triggerTime + 2f)
        {
            m_troopRoot.SetActive(false);
        }
    }


    private void ShowLoginUI()
    { 
        ResourceMgr.LoadUIResources("UI/UI_Login_Prefab");
    }


    public void SetStartFlag()
    {
        m_bStartFlag = true;
        m_kAniMainCamera.Play();
        // The default GetComponentsInChildren skips inactive children, so components on those
        // children stay disabled.
        FakeShadow[] fakeShadowArray = m_troopRoot.GetComponentsInChildren<FakeShadow>();
        foreach (FakeShadow kFakeShadow in fakeShadowArray)
        {
            kFakeShadow.enabled = true;
        }

        TroopController[] troopControllerArray = m_troopRoot.GetComponentsInChildren<TroopController>();
        foreach (TroopController kTroopController in troopControllerArray)
        {
            kTroopController.enabled = true;
        }

        FireBallShooter[] fireBallShooterArray = m_troopRoot.GetComponentsInChildren<FireBallShooter>();
        foreach (FireBallShooter kFireBallShooter in fireBallShooterArray)
        {
            kFireBallShooter.enabled = true;
        }
    }
}
