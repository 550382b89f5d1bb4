/*
 * Drives a 2D orthographic map camera from touch or mouse input: two-finger (or right-button)
 * pinch zooms and pans, a one-pointer drag slides the view, and a released drag keeps gliding and
 * slows down each frame. Update runs CheckPinch first; slide and glide run only in frames where no
 * pinch is active. Every camera move goes through the PositionOfView setter, which uses
 * GetValidPosition to push the view back inside RegionOfMap. CalculateSizeOfView stores view
 * bounds as left, top, right and bottom edges rather than as a normal Rect.
 */
using UnityEngine;

public class MapController : Singleton<MapController>
{
    public enum TouchState
    {
        Ready,
        Pinch,
        Slide,
    }

    /// <summary>
    /// Zoom range for orthographicSize. A pinch can go past it by up to PinchTolerance, and
    /// PinchOverLimitCheck eases it back afterwards.
    /// </summary>
    public float m_PinchMax = 700f;
    public float m_PinchMin = 400f;
    public float PinchTolerance = 20f;
    public float m_PinchSmooth = 1f;

    /// <summary>
    /// Multiplier applied to the glide speed each frame. At 0.9, a start speed v adds up to about
    /// 10v in total travel.
    /// </summary>
    public float m_ReverbRate = 0.9f;

    public float m_CameraCenterPos; // 無効

    public Camera Camera;

    /// <summary>
    /// Map bounds in the same edge layout that CalculateSizeOfView returns: x left, y top, width
    /// right, height bottom.
    /// </summary>
    public Rect RegionOfMap;
    public Rect rect;

    public bool IsLocal;

    public bool IsLock;

    TouchState m_state = TouchState.Ready;
    float backDist;

    Vector2 m_SlideTouchBeganPos = new Vector2(0f, 0f);
    Vector2 m_SlideTouchNowPos = new Vector2(0f, 0f);
    Vector2 m_SlideTouchOldNowPos = Vector2.zero;
    Vector3 m_CameraTouchBeganPos = new Vector3(0f, 0f, 0f);

    bool m_PinchFlag = false;
    bool m_OthersTouchFlag = false;
    public float m_Reverb_X = 0f;
    public float m_Reverb_Y = 0f;

    public int m_TouchMoveCount = 0;
    private int m_TouchStayCount = 0;

    private Vector3 positionOfView = Vector3.zero;

    Vector3 m_PrevInputPosition = new Vector3();

    /// <summary>
    /// Static, so it gates input for every instance. Start sets it to true.
    /// </summary>
    public static bool m_TouchableFlag;

    Vector3 beganDistancePos; //基準距離
    Vector3 moveDistancePos;

    Vector3 beganCameraPos;

    void Start()
    {
        m_TouchableFlag = true;
    }

    void Update()
    {
        // IsLock skips all input handling and the glide, so a glide in progress freezes in place.
        if (IsLock) return;

        if (m_TouchableFlag) {
            CheckPinch();
            if (!m_PinchFlag)
            {
                // Runs only when no pinch is active, so a pinch can hold the size beyond the range
                // until it ends.
                PinchOverLimitCheck();
            }
            if (!m_PinchFlag)
            {
                CheckSlide();
                UpdateReverb();
            }
        }
    }

    public void CheckPinch()
    {
        // ピンチ状態じゃない？
        if (Input.touchCount != 2 && !Input.GetButton("Fire2")) {
            // Clearing the flag here lets CheckSlide run in this same frame.
            m_PinchFlag = false;
            return;
        }

        //ピンチ状態フラグON
        m_PinchFlag = true;

        // タッチフェイズで仕分け
        TouchPhase touchPhase = TouchPhase.Canceled;

        Vector3 firstTouchPos = Vector3.zero;
        Vector3 secondTouchPos = Vector3.zero;

        if (Input.touchCount > 0) {
            // Both touches are checked, so a second finger landing restarts the pinch with fresh
            // anchors.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began) {
                touchPhase = TouchPhase.Began;
            } else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended) {
                touchPhase = TouchPhase.Ended;
            } else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
                touchPhase = TouchPhase.Moved;
            }

            firstTouchPos = Input.GetTouch(0).position;
            secondTouchPos = Input.GetTouch(1).position;
        } else {
            if (Input.GetMouseButtonDown(0)) {
                touchPhase = TouchPhase.Began;
                m_PrevInputPosition = Input.mousePosition;
            } else if (m_PrevInputPosition != Input.mousePosition && Input.GetMouseButton(0)) {
                touchPhase = TouchPhase.Moved;
            } else if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("Fire2")) {
                touchPhase = TouchPhase.Ended;
            }
            // With no touches, the pinch is simulated: the screen centre acts as one finger and
            // the mouse acts as the other.
            firstTouchPos = new Vector3(Screen.width / 2f, Screen.height / 2f);
            secondTouchPos = Input.mousePosition;
        }
        switch (touchPhase) {
            //ピンチ開始
            case TouchPhase.Began:
                m_state = TouchState.Pinch;
                backDist = Vector2.Distance(firstTouchPos, secondTouchPos);
                // Floored at 1 so later distance maths never starts from zero.
                if (backDist < 1) backDist = 1f;

                // Stores the world offset from the camera to the pinch midpoint, so the panning in
                // the Moved case can keep that point under the fingers.
                beganDistancePos = Camera.ScreenToWorldPoint(new Vector3(((firstTouchPos.x + secondTouchPos.x) / 2), ((firstTouchPos.y + secondTouchPos.y) / 2), 0)) - Camera.transform.position;
                beganCameraPos = Camera.transform.position;

                break;

            //ピンチ中
            case TouchPhase.Moved:
                float pinchDist = Vector2.Distance(firstTouchPos, secondTouchPos);
                if (pinchDist < 1) pinchDist = 1f;

                // A positive diff means the fingers came closer, which grows the size and zooms
                // out. Example: back 200, now 220, smooth 1 gives diff -20, and size 500 lerps to
                // 490.
                float diff = (backDist - pinchDist) / m_PinchSmooth;

                if (diff != 0f) {
                    var newOrthographicSize = Camera.orthographicSize + diff;
                    Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, newOrthographicSize, 0.5f);
                    // The clamp tests the full un-lerped target size, not the half step that was
                    // just applied.
                    if (newOrthographicSize >= m_PinchMax + PinchTolerance) {
                        Camera.orthographicSize = m_PinchMax + PinchTolerance;
                    } else if (newOrthographicSize <= m_PinchMin - PinchTolerance) {
                        Camera.orthographicSize = m_PinchMin - PinchTolerance;
                    }
                    // Updating the baseline makes each step relative to the previous frame rather
                    // than to the pinch start.
                    backDist = pinchDist;
                }

                //仮に中心を作る
                moveDistancePos = Camera.ScreenToWorldPoint(new Vector3(((firstTouchPos.x + secondTouchPos.x) / 2), ((firstTouchPos.y + secondTouchPos.y) / 2), 0)) - Camera.transform.position;

                Vector3 vecAddPos = new Vector3(beganDistancePos.x - moveDistancePos.x, beganDistancePos.y - moveDistancePos.y, beganDistancePos.z - moveDistancePos.z);

                // The camera is moved by the drift of the midpoint since the pinch began, and
                // keeps its original z.
                Vector3 result = new Vector3(beganCameraPos.x + vecAddPos.x, beganCameraPos.y + vecAddPos.y, beganCameraPos.z);

                MoveCamera(result.x, result.y);
                break;

            //ピンチ終了
            case TouchPhase.Ended:
                m_state = TouchState.Ready;

                m_PinchFlag = false;

                // Ending a pinch cancels any glide left over.
                m_Reverb_X = 0f;
                m_Reverb_Y = 0f;
                break;
        }
    }

    /// <summary>
    /// 引数の視座点を中心にした描画範囲を求める
    /// !!y軸方向はUnityと逆ですよ!!! +-逆ですよ!!
    /// </summary>
    /// <param name="targetPosition"></param>
    Rect CalculateSizeOfView(Vector3 targetPosition)
    {
        // Orthographic size is half the view height in world units.
        var height = 2 * Camera.orthographicSize;
        var width = height * Camera.aspect;

        // 範囲位置 (xpos, ypos)  / (width, height)
        var from_xy = new Vector3(-width / 2f, height / 2f, 0f) + targetPosition;
        var to_xy = new Vector3(width / 2f, -height / 2f, 0f) + targetPosition;

        // Unity's Rect constructor takes (x, y, width, height), but here "width" holds the right
        // edge and "height" holds the bottom edge, both world coordinates. GetValidPosition
        // compares them as edges. Example: size 400, aspect 1.5 at (0,0) gives (-600, 400, 600,
        // -400).
        return new Rect(from_xy.x, from_xy.y, to_xy.x, to_xy.y);
    }

    void PinchOverLimitCheck()
    {
        if (Camera.orthographicSize < m_PinchMin) {
            // Each frame moves 20% of the remaining gap. Example: with min 400, a size of 380
            // becomes 384, then 387.2, and so on.
            Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, m_PinchMin, 0.2f);
            // Assigning the property to itself re-runs GetValidPosition. This is needed because
            // the view size just changed and the view could now stick out past the map.
            PositionOfView = PositionOfView;
        } else if (Camera.orthographicSize > m_PinchMax) {
            Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, m_PinchMax, 0.2f);
            PositionOfView = PositionOfView;
        }
    }

    public void CheckSlide()
    {
        // 指が2本以上の場合は、無視
        if (Input.touchCount > 1)
            return;

        Vector3 pos = new Vector3(0f, 0f, 0f);
        TouchPhase touchPhase = TouchPhase.Canceled;

        // Any frame that is not already in Slide state counts as a new drag start. This re-anchors
        // a drag after a pinch ends.
        if (Input.GetMouseButtonDown(0) || m_state != TouchState.Slide) {
            touchPhase = TouchPhase.Began;
            pos = Input.mousePosition;
        } else if (Input.GetMouseButton(0)) {
            touchPhase = TouchPhase.Moved;
            pos = Input.mousePosition;
        } else if (Input.GetMouseButtonUp(0)) {
            touchPhase = TouchPhase.Ended;
        }

        if (touchPhase == TouchPhase.Began) {
            // Stores the world offset under the pointer, relative to the camera, so the drag can
            // be measured in world units.
            m_SlideTouchBeganPos = Camera.ScreenToWorldPoint(pos) - Camera.transform.position;

            m_CameraTouchBeganPos = Camera.transform.position;

            // Stays true unless some frame moves more than 1 unit. A drag with no fast frame is
            // then treated as a tap and gets no glide.
            m_OthersTouchFlag = true;

            m_TouchMoveCount = 0;
            m_TouchStayCount = 0;

            m_Reverb_X = 0f;
            m_Reverb_Y = 0f;
            m_state = TouchState.Slide;
        } else if (touchPhase == TouchPhase.Moved) {
            m_SlideTouchNowPos = Camera.ScreenToWorldPoint(pos) - Camera.transform.position;
            // Began minus now, so the camera moves against the pointer and the map follows the
            // finger.
            Vector2 diff = m_SlideTouchBeganPos - m_SlideTouchNowPos;
            var x = diff.x + m_CameraTouchBeganPos.x;
            var y = diff.y + m_CameraTouchBeganPos.y;

            this.MoveCamera(x, y);

            /* スリップの検知 スライド量はフレーム量
             */

            m_TouchMoveCount += 1;
            m_TouchStayCount += 1;

            if (Vector2.Distance(m_SlideTouchOldNowPos, m_SlideTouchNowPos) < 0.3f) {
                // A nearly still frame adds 1000 to the count, which crushes the glide speed
                // computed on release.
                m_TouchMoveCount += 1000;
            }

            if (Vector2.Distance(m_SlideTouchOldNowPos, m_SlideTouchNowPos) > 1.0f) {
                m_OthersTouchFlag = false;

                if (m_TouchMoveCount > 1000) {
                    // A fast frame after a pause brings the count back to the plain frame count.
                    m_TouchMoveCount = m_TouchStayCount;
                }
            }
            m_SlideTouchOldNowPos = m_SlideTouchNowPos;
        } else if (touchPhase == TouchPhase.Ended) {
            if (m_TouchMoveCount != 0) {
                // Glide speed is the total drag divided by the frame count. Example: 30 units over
                // 10 frames gives 3 per frame, about 30 units of glide in total at a rate of 0.9.
                m_Reverb_X = (m_SlideTouchBeganPos.x - m_SlideTouchNowPos.x) / m_TouchMoveCount;
                m_Reverb_Y = (m_SlideTouchBeganPos.y - m_SlideTouchNowPos.y) / m_TouchMoveCount;
            }

            if (m_OthersTouchFlag) {
                m_Reverb_X = 0f;
                m_Reverb_Y = 0f;
            }
        }
    }

    public void UpdateReverb()
    {
        float x = 0f;
        float y = 0f;

        Vector3 position = Camera.transform.localPosition;
        x = position.x + m_Reverb_X;
        y = Camera.transform.localPosition.y + m_Reverb_Y;

        // The camera moves while either axis still glides.
        if (m_Reverb_X != 0f || m_Reverb_Y != 0f)
            MoveCamera(x, y);

        // The decay runs every frame, even when the glide is already zero.
        m_Reverb_X *= m_ReverbRate;
        m_Reverb_Y *= m_ReverbRate;
    }

    public void MoveCamera(float x, float y)
    {
        // z is taken from the camera's local position in both modes.
        PositionOfView = new Vector3(x, y, Camera.transform.localPosition.z);
    }

    public Vector3 GetValidPosition(Vector3 position)
    {
        var vector = position;

        // 表示範囲を計算
        rect = CalculateSizeOfView(position);

        // 現在地が表示ギリギリの場合補正
        if (RegionOfMap.x > rect.x) {
            // Example: map left edge -1000 and view left edge -1100 shifts the position right by
            // 100.
            vector.x += (RegionOfMap.x - rect.x);
        }
        if (RegionOfMap.width < rect.width) {
            vector.x -= (rect.width - RegionOfMap.width);
        }

        // The top edge has the larger y, so a view reaching above the map is shifted down.
        if (RegionOfMap.y < rect.y) {
            vector.y -= (rect.y - RegionOfMap.y);
        }
        // If the view is bigger than the map on an axis, both corrections on that axis apply.
        if (RegionOfMap.height > rect.height) {
            vector.y += (RegionOfMap.height - rect.height);
        }

        return vector;
    }

    public Vector3 PositionOfView
    {
        get
        {
            // IsLocal picks local or world camera coordinates for both reading and writing.
            if (IsLocal) {
                return Camera.transform.localPosition;
            } else {
                return Camera.transform.position;
            }
        }

        set
        {
            // Every position written is clamped against the map before it reaches the camera
            // transform.
            value = GetValidPosition(value);

            positionOfView.x = value.x;
            positionOfView.y = value.y;

            if (IsLocal) {
                positionOfView.z = Camera.transform.localPosition.z;

                Camera.transform.localPosition = positionOfView;
            } else {
                positionOfView.z = Camera.transform.position.z;

                Camera.transform.position = positionOfView;
            }
        }
    }

    /// <summary>
    /// Filled only by UpdateSizeOfView, and uses the same edge layout as CalculateSizeOfView.
    /// </summary>
    public Rect RegionOfView;

    /// <summary>
    /// Gizmosの表示用なので、ゲームて利用しないように。
    /// </summary>
    void OnDrawGizmos()
    {
        UpdateSizeOfView();
        // Draws markers at the top-left and bottom-right corners of the current view.
        Gizmos.DrawSphere(new Vector3(RegionOfView.x, RegionOfView.y, 0), 50f);
        Gizmos.DrawSphere(new Vector3(RegionOfView.width, RegionOfView.height, 0), 50f);
    }

    /// <summary>
    /// 現在の描画範囲を求めれる
    /// </summary>
    void UpdateSizeOfView()
    {
        RegionOfView = CalculateSizeOfView(Camera.transform.position);
    }
}
