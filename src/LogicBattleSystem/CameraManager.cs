/*
 * Positions the main camera for the battle view. Activate methods pick a mode and set targets:
 * look-at point, height, field of view, orbit distance and angle. Update, called each frame, then
 * moves the camera toward the orbit pose those targets define, either by easing each frame,
 * blending over a fixed time, or snapping. In normal mode the look-at point follows the on-screen
 * centre of the configured side's warriors, or, once the player drags with one finger or the left
 * mouse button, follows the drag, clamped to a ground rectangle. In opening-show and fixed modes
 * Update leaves the camera alone.
 */
namespace LogicBattleSystem
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public class CameraManager
    {
        private const float NORMAL_ACCELERATION = 4f;
        private const float BIRDS_EYE_TO_NORMAL_DURATION = 4f;
        private const float MOVING_RATIO_FROM_SCREEN_TO_WORLD = 1.414f;
        /// <summary>
        /// Squared pixel distance a drag must exceed before it starts panning, which is 10 pixels,
        /// unless panning is already active.
        /// </summary>
        private const float MOVING_START_TOLERANT_SQR = 100f;
        /// <summary>
        /// Seconds without dragging before the dragged look-at point is dropped and normal mode
        /// goes back to following the warriors.
        /// </summary>
        private const float CHANGING_TIMEOUT = 10000f;
        private State _lastState;
        private State _currentState;
        /// <summary>
        /// Base orbit angle in degrees around Y. At 0 the camera sits on the +X side of the look-at
        /// point; at 180 it sits on the -X side.
        /// </summary>
        public float ROT_ANGLE;
        private float _currentRot;
        private float _currentDist;
        private float _currentOffset;
        private Vector3 _lastLookAtPos;
        public Vector3 _targetLookAtPos;
        private float _targetHeight;
        private float _targetFov;
        private float _targetDistanceMultipler;
        private bool _setToDstPos;
        private float _startTime;
        private Vector3 _startPos;
        private Quaternion _startRot;
        private float _startFov;
        /// <summary>
        /// Bit 1 (NormalMode.CUSTOMIZED_POSITION) is set while the look-at point comes from the
        /// player's drag. It is cleared only by the timeout in _UpdateCustomizedPositionOrFov.
        /// </summary>
        private byte _normalModeMask;
        /// <summary>
        /// World units per screen pixel for panning. Screen x maps to world z, and screen y maps to
        /// world x.
        /// </summary>
        private readonly float MOVING_RATIO_X_IN_SCREEN;
        private readonly float MOVING_RATIO_Y_IN_SCREEN;
        private bool _startMovingCamera;
        private Vector3 _startPosInScreen;
        private Vector3 _lookAtPosWhenStartMoving;
        private float _stopChangingCameraTime;
        public float DISTANCE = 60f;
        public float HEIGHT = 25f;
        public float FOCUS_HEIGHT = 21.599998f;
        public float FOV_MIN = 40f;
        public float FOV_NORMAL = 60f;
        public float FOV_MAX = 60f;
        public float IDLE_ROTATE_ANGLE = 1f;
        public float TARGET_HEIGHT_OFFSET = 10f;
        public float MOVING_X_MAX_IN_WORLD = 280f;
        public float MOVING_X_MIN_IN_WORLD = 45f;
        public float MOVING_Z_MAX_IN_WORLD = 90f;
        public float MOVING_Z_MIN_IN_WORLD = -90f;
        private bool _canMoveCamera = true;

        public CameraManager()
        {
            // The blue side on a city wall views from the opposite side (180 degrees), higher and
            // closer.
            if ((CupCountryConfig.S_SIDE == ESide.SIDE_Blue) && CupCountryConfig.S_IS_CITYWALL)
            {
                this.ROT_ANGLE = 180f;
                this.HEIGHT = 40f;
                this.DISTANCE = 30f;
            }
            // The pan ratios use the default movement bounds and the screen size at construction.
            // For example, a 1280-pixel-wide screen gives 180 / 2560 ≈ 0.070 world units per pixel
            // along z, and a 720-pixel-high one gives 235 / 1440 ≈ 0.163 along x.
            this.MOVING_RATIO_X_IN_SCREEN = (this.MOVING_Z_MAX_IN_WORLD - this.MOVING_Z_MIN_IN_WORLD) / (Screen.width * 2f);
            this.MOVING_RATIO_Y_IN_SCREEN = (this.MOVING_X_MAX_IN_WORLD - this.MOVING_X_MIN_IN_WORLD) / (Screen.height * 2f);
            this._lastState = State.INVALID;
            this._currentState = State.INVALID;
            this._currentRot = this.ROT_ANGLE;
            this._currentDist = this.DISTANCE;
            this._setToDstPos = false;
            this._normalModeMask = 0;
        }

        /// <summary>
        /// Plays a random clip from the main camera's Animation component and returns its length so
        /// the caller can time the show. Update does not move the camera in this mode.
        /// </summary>
        public float ActivateOpeningShow()
        {
            this._lastState = this._currentState;
            this._currentState = State.OPENING_SHOW;
            this._setToDstPos = false;
            // The integer Random.Range excludes its upper bound, so the index names an existing
            // clip. The states are then enumerated to find that clip's name.
            int clipIndex = UnityEngine.Random.Range(0, UnityEngine.Camera.main.animation.GetClipCount());
            int index = 0;
            string animationName = string.Empty;
            // The fallback length and an empty name are kept if no state is found at that index.
            float animationLength = 3.5f;
            foreach (AnimationState state in UnityEngine.Camera.main.animation)
            {
                if (index == clipIndex)
                {
                    animationName = state.name;
                    animationLength = state.length;
                    break;
                }
                index++;
            }
            UnityEngine.Camera.main.animation.Play(animationName);
            return animationLength;
        }

        /// <summary>
        /// Looks at the world origin from the base orbit, with distance and height scaled by 1.2.
        /// With default values the camera sits 72 units out at height 30.
        /// </summary>
        public void ActivateBirdsEyeView()
        {
            this._lastState = this._currentState;
            this._currentState = State.BIRDS_EYE_VIEW;
            this._setToDstPos = false;
            this._targetLookAtPos = Vector3.zero;
            this._targetHeight = this.HEIGHT;
            this._targetFov = this.FOV_MAX;
            this._targetDistanceMultipler = 1.2f;
            this._currentRot = this.ROT_ANGLE;
            this._currentDist = this.DISTANCE;
            this._currentOffset = 0f;
        }

        /// <summary>
        /// Only changes the mode. Update leaves the camera untouched while fixed, and the next
        /// switch to normal snaps straight to the target.
        /// </summary>
        public void ActivateFixed()
        {
            this._lastState = this._currentState;
            this._setToDstPos = false;
            this._currentState = State.FIXED;
        }

        /// <summary>
        /// Records the current camera pose and a start time 0.1 s ahead. Update uses these to blend
        /// over 4 seconds when coming from the bird's-eye view.
        /// </summary>
        public void ActivateNormal(bool restart = false)
        {
            this._lastState = this._currentState;
            this._currentState = State.NORMAL;
            this._setToDstPos = false;
            this._targetFov = this.FOV_NORMAL;
            this._targetDistanceMultipler = 1.3f;
            this._startTime = Time.time + 0.1f;
            this._startPos = UnityEngine.Camera.main.transform.position;
            this._startRot = UnityEngine.Camera.main.transform.rotation;
            this._startFov = UnityEngine.Camera.main.fieldOfView;
            // Update uses the restart variant once that 4-second blend ends. It sets orbit angle
            // 0, 1.5 times the distance and half the height, and aims at a point raised by half
            // the height.
            if (restart)
            {
                this._currentRot = 0f;
                this._currentDist = this.DISTANCE * 1.5f;
                this._targetHeight = this.HEIGHT / 2f;
                this._currentOffset = this.HEIGHT / 2f;
            }
            else
            {
                this._currentRot = this.ROT_ANGLE;
                this._currentDist = this.DISTANCE;
                this._targetHeight = this.HEIGHT;
                this._currentOffset = 0f;
            }
            // If the player had dragged, the look-at point saved by Update is restored instead of
            // reframing the warriors.
            if ((this._normalModeMask & 1) != 0)
            {
                this._targetLookAtPos = this._lastLookAtPos;
            }
            this._startMovingCamera = false;
            this._canMoveCamera = true;
        }

        public void ActivateFocusOnTarget(Vector3 lookAtPos)
        {
            this._lastState = this._currentState;
            this._currentState = State.FOCUS_ON_TARGET;
            this._setToDstPos = false;
            this._targetLookAtPos = lookAtPos;
            this._targetHeight = this.FOCUS_HEIGHT;
            this._targetFov = this.FOV_MIN;
            this._targetDistanceMultipler = 1f;
            this._currentRot = this.ROT_ANGLE;
            this._currentDist = this.DISTANCE;
            this._currentOffset = 0f;
            this._canMoveCamera = true;
        }

        /// <summary>
        /// Like ActivateFocusOnTarget, but it snaps every frame (t = 1), uses the given height and
        /// two thirds of the distance (40 with the default 60), and disables dragging.
        /// </summary>
        public void ActivateFocusOnTarget2(Vector3 lookAtPos, float focusHeight)
        {
            this._lastState = this._currentState;
            this._currentState = State.FOCUS_ON_TARGET2;
            this._setToDstPos = true;
            this._targetLookAtPos = lookAtPos;
            this._targetHeight = focusHeight;
            this._targetFov = this.FOV_MIN;
            this._targetDistanceMultipler = 1f;
            this._currentRot = this.ROT_ANGLE;
            this._currentDist = this.DISTANCE / 1.5f;
            this._currentOffset = 0f;
            this._canMoveCamera = false;
        }

        public void Update()
        {
            Camera main = UnityEngine.Camera.main;
            if (main != null)
            {
                switch (this._currentState)
                {
                    case State.BIRDS_EYE_VIEW:
                    case State.FOCUS_ON_TARGET:
                    case State.FOCUS_ON_TARGET2:
                    {
                        if (this._canMoveCamera)
                        {
                            this._UpdateCustomizedPositionOrFov();
                        }
                        float t = 1f;
                        if (!this._setToDstPos)
                        {
                            // Each frame closes a fraction of the remaining gap. At 60 fps
                            // Time.deltaTime * 4 is about 0.067, and a frame of 0.25 s or longer
                            // jumps straight to the target.
                            t = Mathf.Clamp(Time.deltaTime * 4f, 0f, 1f);
                        }
                        this._UpdateCamera(UnityEngine.Camera.main.transform.position, UnityEngine.Camera.main.transform.rotation, UnityEngine.Camera.main.fieldOfView, t);
                        return;
                    }
                    case State.NORMAL:
                    {
                        // Dragging is ignored while the blend from the bird's-eye view is still
                        // running.
                        if (this._lastState != State.BIRDS_EYE_VIEW)
                        {
                            this._UpdateCustomizedPositionOrFov();
                        }
                        // A dragged look-at point is remembered for the next ActivateNormal.
                        // Otherwise the look-at point is recomputed from the warriors.
                        if ((this._normalModeMask & 1) != 0)
                        {
                            this._lastLookAtPos = this._targetLookAtPos;
                        }
                        else
                        {
                            this._UpdateCameraLookAtTarget();
                        }
                        float time = 0f;
                        // Timed blend from the pose recorded in ActivateNormal; for example, 2 s
                        // after _startTime gives t = 0.5. Before _startTime the value is negative,
                        // and Lerp and Slerp clamp it to 0, so the camera holds its start pose.
                        if (this._lastState == State.BIRDS_EYE_VIEW)
                        {
                            float elapsed = Time.time - this._startTime;
                            if (elapsed > 4f)
                            {
                                // After 4 seconds the restart variant takes over. _lastState then
                                // becomes NORMAL, so later frames use per-frame easing.
                                this.ActivateNormal(true);
                            }
                            else
                            {
                                time = elapsed / 4f;
                                this._UpdateCamera(this._startPos, this._startRot, this._startFov, time);
                            }
                            return;
                        }
                        // Coming from a snapping or fixed mode, the camera jumps once to the
                        // target. Setting _lastState to NORMAL makes later frames ease instead.
                        if ((this._lastState == State.FOCUS_ON_TARGET2) || (this._lastState == State.FIXED))
                        {
                            this._SetToTarget();
                            this._lastState = State.NORMAL;
                            return;
                        }
                        time = Mathf.Clamp(Time.deltaTime * 4f, 0f, 1f);
                        this._UpdateCamera(UnityEngine.Camera.main.transform.position, UnityEngine.Camera.main.transform.rotation, UnityEngine.Camera.main.fieldOfView, time);
                        break;
                    }
                    default:
                        return;
                }
            }
        }

        private void _UpdateCamera(Vector3 cameraStartPos, Quaternion cameraStartRot, float cameraStartFov, float t)
        {
            Camera main = UnityEngine.Camera.main;
            // A sway of up to IDLE_ROTATE_ANGLE degrees, following the sine of game time, is added
            // to the orbit angle, so the camera drifts slightly even when idle.
            float y = this.IDLE_ROTATE_ANGLE * Mathf.Sin(Time.time);
            Quaternion rotation = Quaternion.Euler(0f, y - this._currentRot, 0f);
            // The orbit position is the look-at point plus a horizontal vector of length distance
            // × multiplier, turned about Y. Height is absolute, not relative to the look-at point.
            // In normal mode with defaults this puts the camera 78 units out at height 32.5.
            Vector3 targetPos = this._targetLookAtPos + rotation * (Vector3.right * this._currentDist * this._targetDistanceMultipler);
            targetPos.y = this._targetHeight * this._targetDistanceMultipler;
            main.transform.position = Vector3.Lerp(cameraStartPos, targetPos, t);
            // The look-at y is raised by _currentOffset only to aim the camera. It is lowered
            // again at the end so the stored target stays unchanged.
            this._targetLookAtPos.y += this._currentOffset;
            Quaternion to = Quaternion.LookRotation(this._targetLookAtPos - main.transform.position);
            main.transform.rotation = Quaternion.Slerp(cameraStartRot, to, t);
            main.fieldOfView = Mathf.Lerp(cameraStartFov, this._targetFov, t);
            // Shake is added after blending. Because the next frame blends from the current
            // transform, that frame's start pose includes this offset.
            if (FxShakeCamera.IsShaking)
            {
                main.transform.position += FxShakeCamera.ShakeLocalPosotion;
                main.transform.rotation = FxShakeCamera.ShakeLocalRotation * main.transform.rotation;
            }
            this._targetLookAtPos.y -= this._currentOffset;
        }

        private void _UpdateCameraLookAtTarget()
        {
            float distance;
            Camera main = UnityEngine.Camera.main;
            if (main != null)
            {
                Vector3 position = main.transform.position;
                // For the projection the camera is moved to twice its position vector. It is
                // restored at the end, so only the look-at target changes.
                main.transform.position *= 2f;
                Vector3 minViewport = Vector3.zero;
                Vector3 maxViewport = Vector3.zero;
                bool first = true;
                // Warrior positions of the configured side are projected to viewport space and
                // their bounding box is taken. The ray through the box centre hits the ground
                // plane y = 0 at the new look-at point. With no warriors the box stays at (0,0),
                // the bottom-left corner of the view.
                List<Vector3> warriorPositions = Singleton<CupCountryInstance>.Instance().BattleField.GetWarriorPositions(CupCountryConfig.S_SIDE);
                foreach (Vector3 warriorPos in warriorPositions)
                {
                    Vector3 viewportPos = main.WorldToViewportPoint(warriorPos);
                    if (first)
                    {
                        minViewport = maxViewport = viewportPos;
                        first = false;
                    }
                    else
                    {
                        if (viewportPos.x < minViewport.x)
                        {
                            minViewport.x = viewportPos.x;
                        }
                        else if (viewportPos.x > maxViewport.x)
                        {
                            maxViewport.x = viewportPos.x;
                        }
                        if (viewportPos.y < minViewport.y)
                        {
                            minViewport.y = viewportPos.y;
                        }
                        else if (viewportPos.y > maxViewport.y)
                        {
                            maxViewport.y = viewportPos.y;
                        }
                    }
                }
                Plane plane = new Plane(Vector3.up, Vector3.zero);
                Ray ray = main.ViewportPointToRay((minViewport + maxViewport) * 0.5f);
                // The raycast fails when the ray is parallel to the ground or points away from it.
                // The look-at point then falls back to the origin.
                if (plane.Raycast(ray, out distance))
                {
                    this._targetLookAtPos = ray.GetPoint(distance);
                }
                else
                {
                    Debug.LogWarning("The camera's direction and XZ plane are NOT intersecting!");
                    this._targetLookAtPos = Vector3.zero;
                }
                main.transform.position = position;
            }
        }

        /// <summary>
        /// Computes the same orbit pose as _UpdateCamera, including sway, but applies it at once
        /// with no blending and no shake.
        /// </summary>
        private void _SetToTarget()
        {
            Camera main = UnityEngine.Camera.main;
            float y = this.IDLE_ROTATE_ANGLE * Mathf.Sin(Time.time);
            Quaternion rotation = Quaternion.Euler(0f, y - this._currentRot, 0f);
            Vector3 targetPos = this._targetLookAtPos + rotation * (Vector3.right * this._currentDist * this._targetDistanceMultipler);
            targetPos.y = this._targetHeight * this._targetDistanceMultipler;
            main.transform.position = targetPos;
            this._targetLookAtPos.y += this._currentOffset;
            Quaternion lookRotation = Quaternion.LookRotation(this._targetLookAtPos - main.transform.position);
            main.transform.rotation = lookRotation;
            main.fieldOfView = this._targetFov;
            this._targetLookAtPos.y -= this._currentOffset;
        }

        /// <summary>
        /// Pans the look-at point by dragging. A single touch or the left mouse button anchors the
        /// drag at its start position and stores the look-at point of that moment. Each later move
        /// offsets the look-at point from that anchor.
        /// </summary>
        private void _UpdateCustomizedPositionOrFov()
        {
            bool moving = false;
            Vector3 currentPosInScreen = Vector3.zero;
            if (SanguoDef.canTouch())
            {
                if (Input.touchCount == 1)
                {
                    Touch touch = Input.GetTouch(0);
                    // A single touch in any phase other than Began or Moved, such as stationary,
                    // keeps the anchor. Two or more touches drop it.
                    if (touch.phase == TouchPhase.Began)
                    {
                        this._startMovingCamera = true;
                        this._startPosInScreen = Input.GetTouch(0).position;
                        this._lookAtPosWhenStartMoving = this._targetLookAtPos;
                    }
                    else
                    {
                        Touch movedTouch = Input.GetTouch(0);
                        if (movedTouch.phase == TouchPhase.Moved && this._startMovingCamera)
                        {
                            moving = true;
                            currentPosInScreen = Input.GetTouch(0).position;
                        }
                    }
                }
                else
                {
                    this._startMovingCamera = false;
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                this._startMovingCamera = true;
                this._startPosInScreen = Input.mousePosition;
                this._lookAtPosWhenStartMoving = this._targetLookAtPos;
            }
            else if (Input.GetMouseButton(0) && this._startMovingCamera)
            {
                moving = true;
                currentPosInScreen = Input.mousePosition;
            }
            else
            {
                this._startMovingCamera = false;
            }
            if (moving)
            {
                Vector3 offset = currentPosInScreen - this._startPosInScreen;
                // The drag must exceed 10 pixels before the first pan. Once the mask is set, every
                // move pans.
                if ((this._normalModeMask != 0) || (offset.sqrMagnitude > MOVING_START_TOLERANT_SQR))
                {
                    this._normalModeMask |= 1;
                    this._stopChangingCameraTime = 0f;
                    // A vertical drag moves along world x, and a horizontal drag moves along world
                    // z. For example, on a 1280-pixel-wide screen a 100-pixel drag to the right
                    // gives moveZ = -100 × 0.070 × 1.414 ≈ -9.9, so the look-at point moves about
                    // 9.9 units toward -z from its anchor.
                    float moveX = (-offset.y * this.MOVING_RATIO_Y_IN_SCREEN) * MOVING_RATIO_FROM_SCREEN_TO_WORLD;
                    float moveZ = (-offset.x * this.MOVING_RATIO_X_IN_SCREEN) * MOVING_RATIO_FROM_SCREEN_TO_WORLD;
                    // On a city wall the blue side's camera is turned 180 degrees, so both
                    // directions are mirrored.
                    if ((CupCountryConfig.S_SIDE == ESide.SIDE_Blue) && CupCountryConfig.S_IS_CITYWALL)
                    {
                        moveX = -moveX;
                        moveZ = -moveZ;
                    }
                    // The result is anchor plus offset at ground height, then clamped to x in [45,
                    // 280] and z in [-90, 90].
                    this._targetLookAtPos.x = -moveX;
                    this._targetLookAtPos.y = 0f;
                    this._targetLookAtPos.z = moveZ;
                    this._targetLookAtPos += this._lookAtPosWhenStartMoving;
                    this._targetLookAtPos.x = Mathf.Clamp(this._targetLookAtPos.x, this.MOVING_X_MIN_IN_WORLD, this.MOVING_X_MAX_IN_WORLD);
                    this._targetLookAtPos.z = Mathf.Clamp(this._targetLookAtPos.z, this.MOVING_Z_MIN_IN_WORLD, this.MOVING_Z_MAX_IN_WORLD);
                }
            }
            else if (this._normalModeMask != 0)
            {
                // While not dragging, idle time builds up. After CHANGING_TIMEOUT seconds the mask
                // clears and normal mode follows the warriors again.
                this._stopChangingCameraTime += Time.deltaTime;
                if (this._stopChangingCameraTime > CHANGING_TIMEOUT)
                {
                    this._normalModeMask = 0;
                }
            }
        }

        /// <summary>
        /// CUSTOMIZED_POSITION names the bit tested as 1 in _normalModeMask.
        /// </summary>
        private enum NormalMode : byte
        {
            CUSTOMIZED_POSITION = 1
        }

        /// <summary>
        /// The mode is set by the Activate methods, and INVALID is the initial value. Update moves
        /// the camera only in BIRDS_EYE_VIEW, NORMAL and the two focus modes.
        /// </summary>
        private enum State : byte
        {
            INVALID = 0,
            OPENING_SHOW = 1,
            BIRDS_EYE_VIEW = 2,
            NORMAL = 3,
            FOCUS_ON_TARGET = 4,
            FOCUS_ON_TARGET2 = 5,
            FIXED = 6
        }
    }
}
