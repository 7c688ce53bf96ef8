using UnityEngine;

public class UIMainButton
{
    /// <summary>
    /// Default step sizes in local units, used by the parameterless MoveUp/Down/Left/Right and
    /// Blink methods.
    /// </summary>
    private const float _HStepInterval = 150f;
    private const float _VStepInterval = 150f;
    private const float _DStepInterval = 1f;
    /// <summary>
    /// Peak speed in local units per second, used by Move; MoveTo instead multiplies _BaseSpeed by
    /// its speed argument, so speed 12 equals this value.
    /// </summary>
    private const float _StepSpeed = 1200.0f;

    private const float _BaseSpeed = 100f;
    private Vector3 _startPosition;
    private Vector3 _endPosition;
    /// <summary>
    /// Length of the current segment; zero means there is nothing to animate, and Update returns at
    /// once.
    /// </summary>
    private float _journeyLength;
    private float _startTime;
    private float _maxSpeed;
    private float _curSpeed;

    /// <summary>
    /// Distance travelled so far on the current segment; Update divides it by _journeyLength to get
    /// the lerp fraction.
    /// </summary>
    private float totalDistCoverd;

    private _moveState state;

    public GameObject m_kButton;

    public UIMainButton(GameObject go)
    {
        state = _moveState.MS_Idle;
        _startTime = 0.0f;
        _journeyLength = 0.0f;
        m_kButton = go;
    }

    public bool IsIdleState()
    {
        return state == _moveState.MS_Idle;
    }
    //状态机
    //ref: http://wiki.unity3d.com/index.php/Slerp
    private void reset()
    {
        // Zeroing _journeyLength is what halts motion: Update treats a zero length as idle and
        // returns before touching the transform.
        _startPosition = Vector3.zero;
        _endPosition = Vector3.zero;
        _journeyLength = 0.0f;
        _startTime = 0.0f;

        _maxSpeed = 0.0f;
        _curSpeed = 0.0f;

        totalDistCoverd = 0.0f;
        state = _moveState.MS_Idle;
    }

    public void Update()
    {
        // A zero length means the journey was never started, has finished, or was reset.
        if (Mathf.Approximately(_journeyLength, 0.0f))
        {
            state = _moveState.MS_Idle;
            return;
        }

        // Uses the speed computed on the previous Update. Move does not set _curSpeed, so the
        // first frame after a Move advances at whatever speed the previous run left (0 on a new
        // instance).
        float distCovered = (Time.time - _startTime) * _curSpeed;
        totalDistCoverd += distCovered;

        // Moving _startTime forward makes the next frame measure only its own elapsed time, so
        // distance is summed frame by frame.
        _startTime = Time.time;

        float fracJourney = totalDistCoverd / _journeyLength;

        //老方法会出现移动不准确
        if (fracJourney > 1.0f)
        {
            // Overshoot is clamped so the button stops exactly on _endPosition.
            fracJourney = 1.0f;
            state = _moveState.MS_Idle;
        }

        // Speed falls linearly with the fraction remaining but never below 10% of _maxSpeed, so
        // the button cannot stall short of the end. Example: a 150-unit MoveUp at 1200 with 0.05 s
        // frames covers 60 units (frac 0.4, next speed 720), then 36 more (frac 0.64, next speed
        // 432), and once under 10% remains it keeps going at 120.
        if ((1.0f - fracJourney) < 0.1f)
        {
            _curSpeed = _maxSpeed * 0.1f;
        }
        else
        {
            _curSpeed = _maxSpeed * (1.0f - fracJourney);
        }


        // Zeroing the length at the end makes the next Update report MS_Idle even when the
        // fraction hit 1 without exceeding it.
        if (Mathf.Approximately(fracJourney, 1.0f))
        {
            _maxSpeed = 0.0f;
            _journeyLength = 0.0f;
        }

        m_kButton.transform.localPosition = Vector3.Lerp(_startPosition, _endPosition, fracJourney);
    }

    public void MoveUp()
    {
        // A call during a move first jumps to that move's target, so rapid repeated steps add up
        // to whole intervals instead of partial ones; every directional helper below does the
        // same.
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y += _VStepInterval;


        Move();
    }

    /// <summary>
    /// Same as MoveUp but with a caller-chosen distance; a negative dist moves down.
    /// </summary>
    public void MoveUp(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }



        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y += dist;



        Move();

    }

    public void MoveDown()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y -= _VStepInterval;

        Move();
    }

    public void MoveDown(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y -= dist;
        Move();
    }

    public void MoveLeft()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }


        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x -= _HStepInterval;
        Move();
    }

    public void MoveLeft(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x -= dist;
        Move();

    }

    /// <summary>
    /// Unlike MoveLeft, this sets x to the absolute value dist rather than offsetting by it; y and
    /// z stay where they are.
    /// </summary>
    public void MoveToLeft(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x = dist;
        Move();
    }

    public void MoveRight()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x += _HStepInterval;
        Move();
    }

    public void MoveRight(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x += dist;
        Move();
    }

    /// <summary>
    /// Works like MoveToLeft: dist becomes the absolute x target.
    /// </summary>
    public void MoveToRight(float dist)
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x = dist;
        Move();
    }

    /// <summary>
    /// Starts a segment from the current local position to the _endPosition the caller has already
    /// set, at the fixed _StepSpeed. It also activates the button so a hidden one is visible while
    /// it moves.
    /// </summary>
    public void Move()
    {
        _maxSpeed = _StepSpeed;
        m_kButton.SetActive(true);
        _startTime = Time.time;
        _startPosition = m_kButton.transform.localPosition;
        _journeyLength = Vector3.Distance(_startPosition, _endPosition);
        totalDistCoverd = 0;
        state = _moveState.MS_Moving;
    }

    /// <summary>
    /// Moves to any target at _BaseSpeed × speed; for example, speed 5 gives a peak of 500. Unlike
    /// the directional helpers, it does not snap a running move to its end first, so the new
    /// segment starts wherever the button is now.
    /// </summary>
    public void MoveTo(Vector3 position, int speed)
    {
        m_kButton.SetActive(true);
        _startTime = Time.time;
        _startPosition = m_kButton.transform.localPosition;
        _endPosition = position;
        _journeyLength = Vector3.Distance(_startPosition, position);

        _maxSpeed = _BaseSpeed * speed;
        totalDistCoverd = 0f;
        state = _moveState.MS_Moving;

    }

    //瞬间移动替代动画效果
    public void BlinkUp()
    {
        // Completes any running move instantly and clears motion state, then jumps one step
        // without animation; state stays idle throughout.
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
            reset();
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y += _VStepInterval;

        m_kButton.transform.localPosition = _endPosition;
    }

    public void BlinkDown()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
            reset();
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.y -= _VStepInterval;
        m_kButton.transform.localPosition = _endPosition;
    }

    public void BlinkLeft()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
            reset();
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x -= _HStepInterval;
        m_kButton.transform.localPosition = _endPosition;
    }

    public void BlinkRight()
    {
        if (state != _moveState.MS_Idle)
        {
            m_kButton.transform.localPosition = _endPosition;
            reset();
        }

        _endPosition = m_kButton.transform.localPosition;
        _endPosition.x += _HStepInterval;
        m_kButton.transform.localPosition = _endPosition;
    }

    /// <summary>
    /// Places the button directly and cancels any running move, because reset zeroes
    /// _journeyLength.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        reset();
        m_kButton.transform.localPosition = pos;
    }

    private void SpecialEffect()
    {
    }

    private enum _moveState
    {
        MS_Idle,
        MS_Moving,
        MS_Count
    }

}
