/*
 * Drives one projectile object, loaded from a resource, whose CurveAnimAffector carries it from an
 * attach point to a destination. Init loads and pauses it and registers _Reset as the arrival
 * callback; Start, SetSrcDst and AttachTo keep the controller's start on the attach transform.
 * Once past the delay and triggered, Update resumes the controller each frame. On arrival _Reset
 * stops the flight, shows a wall or ground decal, hides the object and raises the arrival event.
 * The constructor clears m_isTriggered, so nothing flies until TriggerStart.
 */
using UnityEngine;

public class BulletEffect : EffectBase
{
    public delegate void OnBulletArrived(Vector3 pos);
    string m_res;
    float m_duration;
    Transform m_attachPos;
    GameObject m_obj;
    CurveAnimAffector m_controller;
    /// <summary>
    /// Checked first in Update; cleared after a non-looping arrival, so updates do nothing until
    /// Start or SetSrcDst sets it again.
    /// </summary>
    private bool m_isAllowed = true;
    public bool m_cameraFollow;
    bool m_fixPos;
    /// <summary>
    /// When false the object stays hidden until triggered flight begins in Update.
    /// </summary>
    public bool m_showAlways = true;
    public bool m_isLoop;

    public GameObject m_wallDecal;
    public GameObject m_groundDecal;
    public float m_decalX = 0.5f;
    public float m_yScale = 1.0f;

    public BulletEffect(string res, float duration, bool fixPos = false)
    {
        m_res = res;
        m_duration = duration;
        m_fixPos = fixPos;
        m_isTriggered = false;
    }

    /// <summary>
    /// Backing delegate for m_kArriveEvent; invoked from _Reset with the landing position.
    /// </summary>
    OnBulletArrived op;

    public event OnBulletArrived m_kArriveEvent
    {
        add
        {
            op += value;
        }
        remove
        {
            op -= value;
        }
    }

    /// <summary>
    /// Succeeds whenever the resource loads, even without a CurveAnimAffector; then the controller
    /// setup below is skipped.
    /// </summary>
    public override bool Init()
    {
        m_obj = ResourceMgr.LoadResources(m_res);
        if(m_obj == null)
        {
            m_inited = false;
        }
        else
        {
            m_controller = m_obj.GetComponent<CurveAnimAffector>();
            if (m_controller != null)
            {
                // m_yScale scales the loaded curve height; the default 1 leaves it unchanged.
                m_controller.m_yCurveScale *= m_yScale;
                m_controller.m_duration = m_duration;
                m_obj.SetActive(false);
                m_controller.Pause();
                m_controller.m_kOnArrived = _Reset;
            }
            m_inited = true;
        }
        return m_inited;
    }

    public override void OnStarted()
    {
        base.OnStarted();
        AttachTo(m_attachPos);
        if (m_obj != null && m_showAlways)
        {
            m_obj.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys the projectile and both decals, whereas Finish only hides and pauses.
    /// </summary>
    public override void Fini()
    {
        if (m_obj != null)
        {
            GameObject.Destroy(m_obj);
            m_obj = null;
        }

        if (m_wallDecal != null)
        {
            GameObject.Destroy(m_wallDecal);
            m_wallDecal = null;
        }

        if (m_groundDecal != null)
        {
            GameObject.Destroy(m_groundDecal);
            m_groundDecal = null;
        }
    }

    public override void Finish()
    {
        base.Finish();
        if (m_obj != null)
        {
            m_obj.SetActive(false);
            if (m_controller != null)
            {
                m_controller.Pause();
            }
        }
    }

    /// <summary>
    /// Snaps the projectile to the attach point and makes it the curve start; Update calls this
    /// each frame until triggered, so the bullet tracks a moving launcher.
    /// </summary>
    public override void AttachTo(Transform trm)
    {
        m_attachPos = trm;
        if (m_controller != null && m_attachPos != null)
        {
            m_controller.transform.position = m_attachPos.position;
            m_controller.m_start = m_attachPos.position;
        }
        if (m_obj != null && m_showAlways)
        {
            m_obj.SetActive(true);
        }
    }

    /// <summary>
    /// Clears started and triggered, so the next flight needs TriggerStart again.
    /// </summary>
    void _Reset()
    {
        m_started = false;
        m_isTriggered = false;

        if (!m_isLoop)
        {
            m_isAllowed = false;
        }

        if (m_controller != null && m_attachPos != null)
        {
            // A destination above y 2 counts as a wall hit and puts the wall decal there;
            // otherwise the ground decal goes where the object ended up.
            if (m_controller.m_dst.y > 2.0f)
            {
                if (m_wallDecal != null)
                {
                    m_wallDecal.transform.position = m_controller.m_dst;
                    m_wallDecal.SetActive(true);
                }
            }
            else
            {
                if (m_groundDecal != null)
                {
                    m_groundDecal.transform.position = m_obj.transform.position;
                    m_groundDecal.SetActive(true);
                }
            }

            // Rewinding the clock makes a looping bullet wait m_delayedTime again before its next
            // flight.
            m_tickedTime = 0.0f;
            m_obj.SetActive(false);
            m_controller.Pause();
            if (op != null)
            {
                op(m_obj.transform.position);
            }
        }
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void Start()
    {
        base.Start();
        m_isAllowed = true;
        if (m_controller != null)
        {
            if (m_showAlways)
            {
                m_obj.SetActive(true);
            }
            m_controller.Pause();
            if (m_attachPos != null)
            {
                m_controller.m_start = m_attachPos.position;
            }
        }
    }

    public override void SetSrcDst(Transform src, Vector3 dst, Bounds bound)
    {
        m_isAllowed = true;
        if (m_controller != null)
        {
            m_controller.m_start = src.position;
            m_controller.m_dst = dst;
            if(m_attachPos != null)
            {
                m_controller.m_start = m_attachPos.position;
            }
        }
    }

    /// <summary>
    /// Replaces the base logic: the trigger is checked only after the delay, so the bullet is
    /// attached and shown while waiting for TriggerStart.
    /// </summary>
    public override bool Update(float dTime)
    {
        if (!m_isAllowed)
        {
            return false;
        }
        if (!m_inited)
        {
            return false;
        }
        if (!m_playing)
        {
            return false;
        }
        m_tickedTime += dTime;
        if (m_tickedTime > m_delayedTime)
        {
            if (!m_started)
            {
                OnStarted();
            }
            if (!m_isTriggered)
            {
                AttachTo(m_attachPos);
            }
        }
        else
        {
            return false;
        }

        if (m_cameraFollow && m_tickedTime > m_delayedTime + 0.3f)
        {
            // f falls from 1 to 0 over m_duration, starting 0.3 s after the delay, and the camera
            // sits 100*(1-f) behind the bullet along its forward axis; halfway through, f is 0.5
            // and the distance 50.
            float f = (m_duration - (m_tickedTime - m_delayedTime - 0.3f)) / m_duration;
            Camera.main.transform.position = m_controller.transform.position + Camera.main.transform.forward * -100.0f * (1 - f);
        }

        if (m_isTriggered && m_controller != null)
        {
            if (!m_showAlways && m_obj)
            {
                m_obj.SetActive(true);
            }
            // Resumed every triggered frame; pausing happens only in _Reset, Finish and Start.
            m_controller.Resume();
        }

        return true;
    }
}
