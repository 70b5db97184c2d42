/*
 * Drives the level-select camera with a swappable per-frame state. First it glides to the furthest
 * unlocked level node, then it pans on a one-finger drag. Drag distance is measured in viewport
 * units and turned into an x/z movement. That movement is clamped to a box around the start
 * position and fades out as the drag origin eases toward the finger. The limit field sets the box,
 * and gizmo lines draw it.
 */
using UnityEngine;
using UnityEngine.Events;

public class LevelSelectCamera : MonoBehaviour
{
    /// <summary>
    /// Current per-frame behaviour called from Update; Start sets it, and it becomes UpdateInput
    /// once the focus point is reached.
    /// </summary>
    UnityAction state;
    LevelNodeManager levelNodeManager;

    [SerializeField, Range(0, 100)]
    float sensitivity;

    [SerializeField, Range(0, 100)]
    float returnSpeed;

    [SerializeField]
    Camera camera;
    Vector3 initPosition; 

    Vector3 targetPosition = Vector3.zero;
    Vector3 startPosition = Vector3.zero;
    Vector3 currentPosition = Vector3.zero;

    [SerializeField]
    Vector3 offset;

    [SerializeField]
    Limit limit;

    /// <summary>
    /// Offsets from the start position: left and backward act as the lower x and z bounds, and
    /// right and forward as the upper ones.
    /// </summary>
    [System.Serializable]
    public struct Limit
    {
        public float forward;
        public float backward;
        public float left;
        public float right;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0f, 1f, 0f);

        initPosition = transform.position;

        // Negating limit.left against Vector3.left gives +limit.left on x, so the four lines
        // outline x from left to right and z from backward to forward, the same box the clamps
        // use.
        Vector3 directionForward = initPosition + Vector3.forward * limit.forward;
        Gizmos.DrawLine(
            directionForward + Vector3.left * -limit.left,
            directionForward + Vector3.right * limit.right
        );

        Vector3 directionBackward = initPosition + Vector3.forward * limit.backward;
        Gizmos.DrawLine(
            directionBackward + Vector3.left * -limit.left,
            directionBackward + Vector3.right * limit.right
        );

        Vector3 directionLeft = initPosition + Vector3.right * limit.left;
        Gizmos.DrawLine(
            directionLeft + Vector3.forward * limit.forward,
            directionLeft + Vector3.back * -limit.backward
        );

        Vector3 directionRight = initPosition + Vector3.right * limit.right;
        Gizmos.DrawLine(
            directionRight + Vector3.forward * limit.forward,
            directionRight + Vector3.back * -limit.backward
        );
    }

    void Start()
    {
        initPosition = transform.position;

        levelNodeManager = Finder.Get<LevelNodeManager>();

        // The lambda calls lastLevelNodeUnlock every frame, so the target follows lock changes
        // while the camera is still focusing.
        state = () => FocusNode(levelNodeManager.lastLevelNodeUnlock());
    }

    void Update()
    {
        state();
    }

    void FocusNode(LevelNode node)
    {
        Vector3 nodePosition = node.transform.position;
        // Only x and z follow the node. Height stays as at Start, and offset is added to frame the
        // node.
        Vector3 focusPosition = new Vector3(nodePosition.x, initPosition.y, nodePosition.z) + offset;

        // Moves at most sensitivity units per second; MoveTowards lands exactly on the target,
        // which lets the zero-distance test below switch states.
        transform.position = Vector3.MoveTowards(transform.position, focusPosition, Time.deltaTime * sensitivity);

        if ((focusPosition - transform.position).magnitude == 0)
        {
            state = UpdateInput;
        }
    }

    void UpdateInput()
    {
        TouchInput();
    }

    /// <summary>
    /// Mouse version of the same drag pan, with mouse button 0 taking the place of the first touch.
    /// </summary>
    void StandaloneInput()
    {
        Vector3 mousePosition = camera.ScreenToViewportPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            startPosition = mousePosition;
            currentPosition = startPosition;
            targetPosition = startPosition;
        }

        if (Input.GetMouseButton(0))
        {
            currentPosition = mousePosition;
        }

        targetPosition = startPosition - currentPosition;
        Vector3 position = transform.position + new Vector3(targetPosition.x, 0f, targetPosition.y) * (Time.deltaTime * sensitivity);

        position.x = Mathf.Clamp(position.x, initPosition.x + limit.left, initPosition.x + limit.right);
        position.z = Mathf.Clamp(position.z, initPosition.z + limit.backward, initPosition.z + limit.forward);

        transform.position = position;

        startPosition = Vector3.Lerp(startPosition, currentPosition, Time.deltaTime * returnSpeed);
    }

    void TouchInput()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = camera.ScreenToViewportPoint(touch.position);

            if (touch.phase == TouchPhase.Began)
            {
                startPosition = touchPosition;
                currentPosition = startPosition;
                targetPosition = startPosition;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                currentPosition = touchPosition;
            }
        }

        // Start minus current moves the camera against the finger, and viewport y drives world z.
        // Dragging from x 0.6 to 0.4 gives 0.2, which means 0.2 * sensitivity units per second
        // along x.
        targetPosition = startPosition - currentPosition;
        Vector3 position = transform.position + new Vector3(targetPosition.x, 0f, targetPosition.y) * (Time.deltaTime * sensitivity);

        position.x = Mathf.Clamp(position.x, initPosition.x + limit.left, initPosition.x + limit.right);
        position.z = Mathf.Clamp(position.z, initPosition.z + limit.backward, initPosition.z + limit.forward);

        transform.position = position;

        // Easing start toward current shrinks the delta each frame, so panning carries on after
        // the finger stops and then fades out. When deltaTime * returnSpeed reaches 1 or more, the
        // delta drops to zero at once.
        startPosition = Vector3.Lerp(startPosition, currentPosition, Time.deltaTime * returnSpeed);
    }
}
