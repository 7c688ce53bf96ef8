/*
 * Drives the main battle camera through four modes: a randomly chosen opening animation clip, a
 * bird's-eye view, a normal view and a focus on one point. The Activate methods only record the
 * mode and its target look-at point, height, field of view and distance multiplier. Update, called
 * each frame, eases the camera toward those targets through _UpdateCamera. In normal mode the
 * look-at point is either computed to frame all live warriors or set by the player dragging with
 * the mouse or one finger, and a drag keeps that customized point until ten seconds pass without
 * dragging.
 */
using UnityEngine;

public class BfCameraController
{
	private const float NORMAL_ACCELERATION = 4f;
	private const float ROT_ANGLE = 45f;
	private const float DISTANCE = 35f;
	private const float HEIGHT = 24f;
	private const float FOCUS_HEIGHT = 21.599998f;
	private const float FOV_MIN = 40f;
	private const float FOV_NORMAL = 60f;
	private const float FOV_MAX = 60f;
	private const float IDLE_ROTATE_ANGLE = 1f;
	private const float BIRDS_EYE_TO_NORMAL_DURATION = 4f;

	private const float MOVING_X_MAX_IN_WORLD = 80f;
	private const float MOVING_Z_MAX_IN_WORLD = 50f;

	private readonly float MOVING_RATIO_X_IN_SCREEN;    // The relation between screen movement in local X-axis and the delta X-coordinate in world
	private readonly float MOVING_RATIO_Y_IN_SCREEN;    // The relation between screen movement in local Y-axis and the delta Z-coordinate in world
	private const float  MOVING_RATIO_FROM_SCREEN_TO_WORLD = 1.414f;

	/// <summary>
	/// Squared pixel distance: a new drag must move more than 10 pixels from its start before the
	/// camera follows.
	/// </summary>
	private const float MOVING_START_TOLERANT_SQR = 100f;

	private bool _startMovingCamera;
	private Vector3 _startPosInScreen;
	private Vector3 _lookAtPosWhenStartMoving;

	/// <summary>
	/// Seconds without dragging after which the customized look-at point is dropped and automatic
	/// framing resumes.
	/// </summary>
	private const float CHANGING_TIMEOUT = 10.0f;
	private float _stopChangingCameraTime;

	private enum State : byte
	{
		INVALID,
		OPENING_SHOW,
		BIRDS_EYE_VIEW,
		NORMAL,
		FOCUS_ON_TARGET,
	}
	/// <summary>
	/// The previous mode; NORMAL behaves differently when entered from BIRDS_EYE_VIEW.
	/// </summary>
	private State _lastState;
	private State _currentState;

	private enum NormalMode : byte
	{
		CUSTOMIZED_POSITION = 1,		// Bit:0
	}
	/// <summary>
	/// Holds NormalMode bits; nonzero means the player has moved the camera and the dragged look-at
	/// point overrides automatic framing.
	/// </summary>
	private byte _normalModeMask;


	/// <summary>
	/// Last customized look-at point, restored by ActivateNormal after an effect has moved the
	/// target elsewhere.
	/// </summary>
	private Vector3 _lastLookAtPos;

	private Vector3 _targetLookAtPos;
	private float _targetHeight;
	private float _targetFov;
	private float _targetDistanceMultipler;

	private float _startTime;
	private Vector3 _startPos;
	private Quaternion _startRot;
	private float _startFov;

	public BfCameraController()
	{
		// E.g. on a 1920-pixel-wide screen MOVING_RATIO_X_IN_SCREEN is 50/1920, about 0.026 world
		// units per pixel of horizontal drag.
		MOVING_RATIO_X_IN_SCREEN = MOVING_Z_MAX_IN_WORLD/Screen.width;
		MOVING_RATIO_Y_IN_SCREEN = MOVING_X_MAX_IN_WORLD/Screen.height;

		_lastState = State.INVALID;
		_currentState = State.INVALID;

		_normalModeMask = 0;
	}

	public float ActivateOpeningShow()
	{
		_lastState = _currentState;
		_currentState = State.OPENING_SHOW;

		// Random.Range with ints excludes the upper bound, so the index runs from 0 to clip count
		// minus one; the loop walks the animation's states up to that index.
		int randomClipPoint = Random.Range(0, Camera.main.animation.GetClipCount());
		int index = 0;
		string playClipName = string.Empty;
		// Returned if the enumeration reaches no state at the chosen index.
		float playClipLength = 3.5f;
		foreach (AnimationState state in Camera.main.animation)
		{
			if (index == randomClipPoint)
			{
				playClipName = state.name;
				playClipLength = state.length;
				break;
			}
			++index;
		}
		Camera.main.animation.Play(playClipName);

		return playClipLength;
	}

	public void ActivateBirdsEyeView()
	{
		_lastState = _currentState;
		_currentState = State.BIRDS_EYE_VIEW;

		_targetLookAtPos = Vector3.zero;
		_targetHeight = HEIGHT;
		_targetFov = FOV_MAX;
		// A multiplier of 1.2 pulls the camera back and up: distance 42 and height 28.8 instead of
		// 35 and 24.
		_targetDistanceMultipler = 1.2f;
	}

	public void ActivateNormal()
	{
		_lastState = _currentState;
		_currentState = State.NORMAL;

		_targetHeight = HEIGHT;
		_targetFov = FOV_MAX;
		_targetDistanceMultipler = 1.0f;
		// The start lies 0.1 s ahead, so the bird's-eye blend in Update first gets a negative
		// ratio; Lerp and Slerp clamp it to 0, holding the camera still briefly.
		_startTime = Time.time + 0.1f;
		_startPos = Camera.main.transform.position;
		_startRot = Camera.main.transform.rotation;
		_startFov = Camera.main.fieldOfView;
		if ((_normalModeMask & (byte)NormalMode.CUSTOMIZED_POSITION) != 0)
		{
			_targetLookAtPos = _lastLookAtPos; // Because NORMAL state is only activated at the end of effects(mode).
		}
		// Ends any drag in progress so the next one must begin with a fresh press.
		_startMovingCamera = false;
	}

	public void ActivateFocusOnTarget(Vector3 lookAtPos)
	{
		_lastState = _currentState;
		_currentState = State.FOCUS_ON_TARGET;

		_targetLookAtPos = lookAtPos;
		_targetHeight = FOCUS_HEIGHT;
		_targetFov = FOV_MIN;
		_targetDistanceMultipler = 1.0f;
	}

	public void Update()
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return;
		}

		switch(_currentState)
		{
		// Nothing is set while the opening clip plays; the animation moves the camera.
		case State.OPENING_SHOW:
			{
			}
			break;

		case State.BIRDS_EYE_VIEW:
		case State.FOCUS_ON_TARGET:
			{
				// Frame-rate dependent easing: at 60 fps t is about 0.067, so each frame covers
				// that fraction of the remaining gap.
				float t = Mathf.Clamp(Time.deltaTime * NORMAL_ACCELERATION, 0f, 1f);
				_UpdateCamera(Camera.main.transform.position, Camera.main.transform.rotation, Camera.main.fieldOfView, t);
			}
			break;

		case State.NORMAL:
			{
				// Drag input is ignored during the bird's-eye to normal blend.
				if (_lastState != State.BIRDS_EYE_VIEW)
				{
					_UpdateCustomizedPositionOrFov();
				}
				if ((_normalModeMask & (byte)NormalMode.CUSTOMIZED_POSITION) != 0)
				{
					_lastLookAtPos = _targetLookAtPos;
				}
				else
				{
					_UpdateCameraLookAtTarget();
				}

				float t = 0.0f;
				if (_lastState == State.BIRDS_EYE_VIEW)
				{
					// linear interpolation between birds-eye-view and normal
					float totalTime = Time.time -_startTime;
					if (totalTime > BIRDS_EYE_TO_NORMAL_DURATION)
					{
						// After 4 s (plus the 0.1 s delay) this re-enters NORMAL with _lastState
						// set to NORMAL, so later frames switch to per-frame easing and accept
						// drags.
						ActivateNormal();
					}
					else
					{
						// E.g. 2 s into the blend gives t = 0.5, halfway from the recorded start
						// pose.
						t = totalTime/BIRDS_EYE_TO_NORMAL_DURATION;
						_UpdateCamera(_startPos, _startRot, _startFov, t);
					}
				}
				else
				{
					t = Mathf.Clamp(Time.deltaTime * NORMAL_ACCELERATION, 0f, 1f);
					_UpdateCamera(Camera.main.transform.position, Camera.main.transform.rotation, Camera.main.fieldOfView, t);
				}
			}
			break;
		}
	}

	private void _UpdateCustomizedPositionOrFov()
	{
		bool hasMovedCamera = false;
		Vector3 curPosInScreen = Vector3.zero;
		if (SanguoDef.canTouch())
		{
			if (Input.touchCount == 1)
			{
				Touch touchFinger = Input.GetTouch(0);
				// A press records the screen start and the current look-at point, so the whole
				// drag is applied relative to where it began.
				if (touchFinger.phase == TouchPhase.Began)
				{
					_startMovingCamera = true;
					_startPosInScreen = Input.GetTouch(0).position;
					_lookAtPosWhenStartMoving = _targetLookAtPos;
				}
				else
				{
					Touch t = Input.GetTouch(0);
					if (t.phase == TouchPhase.Moved && _startMovingCamera)
					{
						hasMovedCamera = true;
						curPosInScreen = Input.GetTouch(0).position;
					}
				}
			}
			else
			{
				// Zero fingers or several fingers cancel the drag.
				_startMovingCamera = false;
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				_startMovingCamera = true;
				_startPosInScreen = Input.mousePosition;
				_lookAtPosWhenStartMoving = _targetLookAtPos;
			}
			else if (Input.GetMouseButton(0) && _startMovingCamera)
			{
				hasMovedCamera = true;
				curPosInScreen = Input.mousePosition;
			}
			else
			{
				_startMovingCamera = false;
			}
		}

		if (hasMovedCamera)
		{
			Vector3 deltaPosInScreen = curPosInScreen - _startPosInScreen;
			// Once customized mode is on, any movement counts; otherwise the drag must first
			// exceed the tolerance.
			if (_normalModeMask != 0 || deltaPosInScreen.sqrMagnitude > MOVING_START_TOLERANT_SQR)
			{
				_normalModeMask |= (byte)NormalMode.CUSTOMIZED_POSITION;
				_stopChangingCameraTime = 0;

				// Vertical drag moves the look-at point along the diagonal where x and z change
				// equally, horizontal drag along the perpendicular one; e.g. on a 1080-pixel-high
				// screen a 108-pixel upward drag gives 108 × 80/1080 × 1.414 ≈ 11.3, shifting x
				// and z each by −11.3 from the start point.
				float targetDeltaZ = deltaPosInScreen.y * MOVING_RATIO_Y_IN_SCREEN * MOVING_RATIO_FROM_SCREEN_TO_WORLD;
				float targetDeltaX = deltaPosInScreen.x * MOVING_RATIO_X_IN_SCREEN * MOVING_RATIO_FROM_SCREEN_TO_WORLD;
				_targetLookAtPos.x = -targetDeltaZ;
				_targetLookAtPos.z = -targetDeltaZ;
				_targetLookAtPos.y = 0;

				_targetLookAtPos.x -= targetDeltaX;
				_targetLookAtPos.z += targetDeltaX;
				_targetLookAtPos += _lookAtPosWhenStartMoving;

				// Keeps the point within ±80 on x and ±50 on z.
				_targetLookAtPos.x = Mathf.Clamp(_targetLookAtPos.x, -MOVING_X_MAX_IN_WORLD, MOVING_X_MAX_IN_WORLD);
				_targetLookAtPos.z = Mathf.Clamp(_targetLookAtPos.z, -MOVING_Z_MAX_IN_WORLD, MOVING_Z_MAX_IN_WORLD);
			}
		}
		else if (_normalModeMask != 0)
		{
			// Accumulates only over frames without an applied drag; each applied drag resets it to
			// 0.
			_stopChangingCameraTime += Time.deltaTime;
			if (_stopChangingCameraTime > CHANGING_TIMEOUT)
			{
				_normalModeMask = 0;
			}
		}
	}

	private void _UpdateCameraLookAtTarget()
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return;
		}

		Vector3 originPosition = cam.transform.position;
		// Moves the camera to a fixed reference position so the framing does not depend on where
		// the camera currently is; the original position is restored at the end.
		cam.transform.position = new Vector3(-100, MOVING_Z_MAX_IN_WORLD, -100);

		Vector3 minViewportPos = Vector3.zero;
		Vector3 maxViewportPos = Vector3.zero;
		bool isFirstEnumView = true;
		foreach (Vector3 worldPos in Game.Instance().GetBattlefield().GetWarriors().GetLiveWarriorPositions())
		{
			Vector3 viewPos = cam.WorldToViewportPoint(worldPos);
			if (isFirstEnumView)
			{
				// The first warrior seeds both corners and later ones widen the viewport bounding
				// box; with no live warriors both stay zero and the ray goes through the
				// viewport's lower-left corner.
				minViewportPos = maxViewportPos = viewPos;
				isFirstEnumView = false;
			}
			else
			{
				if (viewPos.x < minViewportPos.x)
				{
					minViewportPos.x = viewPos.x;
				}
				else
				{
					if (viewPos.x > maxViewportPos.x)
					{
						maxViewportPos.x = viewPos.x;
					}
				}
				if (viewPos.y < minViewportPos.y)
				{
					minViewportPos.y = viewPos.y;
				}
				else
				{
					if (viewPos.y > maxViewportPos.y)
					{
						maxViewportPos.y = viewPos.y;
					}
				}
			}
		}

		Plane planeBaseline = new Plane(Vector3.up, Vector3.zero);
		// The ray through the box centre, intersected with the y = 0 plane, gives the point to
		// look at.
		Ray ray = cam.ViewportPointToRay((minViewportPos + maxViewportPos) * 0.5f);
		float enterDistance;
		if (planeBaseline.Raycast(ray, out enterDistance))
		{
			_targetLookAtPos = ray.GetPoint(enterDistance);
		}
		else
		{
			Debug.LogWarning("The camera's direction and XZ plane are NOT intersecting!");
			_targetLookAtPos = Vector3.zero;
		}

		cam.transform.position = originPosition;
	}

	private void _UpdateCamera(Vector3 cameraStartPos, Quaternion cameraStartRot, float cameraStartFov, float t)
	{
		Camera cam = Camera.main;

		// Sways the orbit by up to ±1 degree following the sine of time.
		float idleRotate = IDLE_ROTATE_ANGLE * Mathf.Sin(Time.time);
		Quaternion rot = Quaternion.Euler(0, idleRotate - ROT_ANGLE, 0);
		// Places the camera DISTANCE × multiplier from the look-at point, turned 45° around y;
		// e.g. a look-at point at the origin with multiplier 1 and no sway gives about (-24.7, 24,
		// -24.7).
		Vector3 targetPos = _targetLookAtPos + rot * (Vector3.left * DISTANCE * _targetDistanceMultipler);
		targetPos.y = _targetHeight*_targetDistanceMultipler;
		cam.transform.position = Vector3.Lerp(cameraStartPos, targetPos, t);

		// Aims from the already-interpolated position, then blends the rotation by the same t.
		Quaternion targetRot = Quaternion.LookRotation(_targetLookAtPos - cam.transform.position);
		cam.transform.rotation = Quaternion.Slerp(cameraStartRot, targetRot, t);

		cam.fieldOfView = Mathf.Lerp(cameraStartFov, _targetFov, t);

		if (FxShakeCamera.IsShaking)
		{
			// The shake offset is applied on top of the blended pose.
			cam.transform.position += FxShakeCamera.ShakeLocalPosotion;
			cam.transform.rotation = FxShakeCamera.ShakeLocalRotation * cam.transform.rotation;
		}
	}
}
