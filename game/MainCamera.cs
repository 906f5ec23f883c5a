/*
 * Moves the game camera each frame according to the static game state and
 * GameState.Instance.cameraMode. In the main menu it eases toward a fixed pose beside the target.
 * In Game and GameOver it first fetches the ramp's closest camera and ramp bounds for the active
 * lane. It then maps the target's place inside the ramp bounds proportionally into the camera
 * bounds, widened sideways by cameraOffset. Depth is built from a lane z, zOffset, cameraZoom and
 * a height-driven zoom. zOffset, currentZoom and laneZPos carry over between frames and between
 * modes, so switching modes starts from values the previous mode left.
 */
using UnityEngine;

/// <summary>
/// The MainCamera class handles the main camera functionality.
/// </summary>
public class MainCamera : MonoBehaviour
{
    /// <summary>
    /// GameObject that the camera will target.
    /// </summary>
    public GameObject target;

    /// <summary>
    /// Offset from the target's position.
    /// </summary>
    public Vector3 offset;

    /// <summary>
    /// BoxCollider2D representing the camera bounds.
    /// </summary>
    public BoxCollider2D cameraBounds;

    /// <summary>
    /// BoxCollider2D representing the ramp bounds.
    /// </summary>
    public BoxCollider2D rampBounds;

    /// <summary>
    /// Speed at which the camera follows the target.
    /// </summary>
    public float followSpeed = 10f;

    /// <summary>
    /// Scene-placed position, captured in Start before the camera is moved; only camera mode 0
    /// reads it, and only its z.
    /// </summary>
    private Vector3 originalPos;
    /// <summary>
    /// Height-driven zoom factor that rests at 1. Every depth formula subtracts currentZoom*2, so a
    /// zoom of 2 puts the camera two units further back along z than a zoom of 1.
    /// </summary>
    private float currentZoom = 1f;
    /// <summary>
    /// Fraction of the remaining zoom gap closed each frame. It is not scaled by frame time, so the
    /// zoom settles in less real time at higher frame rates.
    /// </summary>
    private float zoomSpeed = 0.2f;
    /// <summary>
    /// Base depth offset that persists between frames. The side view (mode 5) recomputes it, modes
    /// 1 and 3 set −10 and mode 4 sets −15. Modes 2, 6 and 7 never set it and reuse whatever value
    /// was last left.
    /// </summary>
    private float zOffset = -10f;

    /// <summary>
    /// Smoothed lane depth used by the side view. Each menu frame seeds it with the menu z, so the
    /// side view's first game frame starts from the menu camera's depth.
    /// </summary>
    private float laneZPos;
    private Camera camera;

    /// <summary>
    /// Runs on initialization as part of the MonoBehaviour lifecycle.
    /// </summary>
    void Start()
    {
        // Requires a Camera component on the same GameObject; Update reads and writes its field of
        // view.
        camera = GetComponent<Camera>();
        originalPos = transform.position;

        // Puts the camera at the horizontal centre and bottom edge of cameraBounds, which must
        // already be assigned. With zOffset −10 and currentZoom 1, z is −12 plus
        // GameState.Instance.cameraZoom.
        transform.position = new Vector3(cameraBounds.bounds.min.x + cameraBounds.bounds.extents.x, cameraBounds.bounds.min.y, zOffset + GameState.Instance.cameraZoom - currentZoom*2);
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Initializes the menu camera position and rotation.
    /// </summary>
    public void InitMenu()
    {
        // Subtracting Vector3.left adds to x, so this is the target position plus (0.6, 1.4,
        // −2.8); a target at the origin gives (0.6, 1.4, −2.8).
        Vector3 menuPos = target.transform.position - Vector3.forward * 2.8f + Vector3.up * 1.4f - Vector3.left * 0.6f;

        transform.position = menuPos;
        // Snaps straight to the menu pose, whereas Update's menu branch eases into the same pose.
        transform.rotation = Quaternion.Euler(0f, -8f, 0f);
    }

    /// <summary>
    /// Runs every frame.
    /// </summary>
    void Update()
    {
        // Only MainMenu, Game and GameOver move the camera; any other state leaves it where it is.
        if (GameState.currentGameState == gameState.MainMenu)
        {
            Vector3 menuPos = target.transform.position - Vector3.forward * 2.8f + Vector3.up * 1.4f - Vector3.left * 0.6f;
            
            // Within 0.01 units the easing stops. Because both lerps sit inside this check, the
            // rotation is also left unchanged from then on.
            if (Vector3.Distance(transform.position, menuPos) > 0.01f)
            {
                // Time.smoothDeltaTime*60 is about 1 at 60 frames per second, so each frame closes
                // roughly 15% of the gap; at 30 frames per second it closes about 30%. Lerp clamps
                // the factor at 1.
                transform.position = Vector3.Lerp(transform.position, menuPos, Time.smoothDeltaTime * 60f * 0.15f);
                transform.rotation = Quaternion.Lerp(transform.rotation,
                    Quaternion.Euler(0f, -8f, 0f), Time.smoothDeltaTime * 60f * 0.15f);
            }
            laneZPos = menuPos.z;
            // The field of view eases back to 60 degrees in the menu, undoing any game-mode value.
            camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 60f, Time.smoothDeltaTime * 60f * 0.15f);
        }
        else if (GameState.currentGameState == gameState.Game || GameState.currentGameState == gameState.GameOver)
        {
            // In game states, all movement is skipped while no target is set.
            if (target != null)
            {
                // Both public fields are overwritten every game frame with the bounds closest to
                // the target on the active lane. Inspector values for them therefore matter only
                // for Start.
                cameraBounds = GameState.Instance.board.ramp.GetClosestCameraBounds(target.transform.position, GameState.Instance.board.activeLane);
                rampBounds = GameState.Instance.board.ramp.GetClosestRampBounds(target.transform.position, GameState.Instance.board.activeLane);
                
                // Side view
                if (GameState.Instance.cameraMode == 5)
                {
                    // Different settings
                    camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, GameState.Instance.cameraFov, Time.smoothDeltaTime * 60f * 0.3f);
                    // Ramp bounds clamping
                    Vector3 targetPos = rampBounds.bounds.ClosestPoint(target.transform.position);
                    // Camera bounds clamping
                    Bounds clampingBounds = cameraBounds.bounds;
                    // Widens the box by cameraOffset on each side: x from 2 to 6 with an offset of
                    // 1 becomes 1 to 7. The z of 0 also stretches the box's depth to include z 0.
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.min.x - GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.max.x + GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    Vector3 cameraTargetPos = clampingBounds.ClosestPoint(target.transform.position);

                    // Per-frame follow fraction for x and y; a crash or a waiting pickup lowers it
                    // to 0.1 so the shift is slower.
                    float shiftSpeed = 0.3f;
                    
                    // Crash - track vaulter
                    if(target.GetComponent<Board>().crashed)
                    {
                        // On a crash, the camera follows the character's GameCharacter target
                        // transform instead of the clamped board position.
                        targetPos = target.GetComponent<Board>().character.GetComponent<GameCharacter>().target.position;
                        shiftSpeed = 0.1f;
                    }
                    // Pickup waiting - slow down shift
                    if(target.GetComponent<Board>().waiting)
                    {
                        shiftSpeed = 0.1f;
                    }
                    
                    // Calculate position in camera bounds
                    float posX = clampingBounds.min.x + clampingBounds.size.x * ((targetPos.x - rampBounds.bounds.min.x) / rampBounds.bounds.size.x);
                    // Keeps the target's relative place: with ramp x from 0 to 10, target x 5 and
                    // widened camera x from 1 to 7, posX is 1 + 6 * 0.5 = 4. The ramp bounds need
                    // non-zero size on both axes.
                    float posY = clampingBounds.min.y + clampingBounds.size.y * ((targetPos.y - rampBounds.bounds.min.y) / rampBounds.bounds.size.y);
                    
                    // Lerp to calculated position
                    Vector3 newPos = Vector2.Lerp(transform.position, new Vector2(posX, posY), Time.smoothDeltaTime*60*shiftSpeed);
                    
                    // Z-axis transition between lanes - lane camera
                    float laneZ = 0;
                    Vector3 updatedLanePos = target.GetComponent<Board>().ramp.lanes[target.GetComponent<Board>().activeLane].transform.position;
                    laneZ = updatedLanePos.z;
                    // The sign of this gap gives the direction laneZPos must move to reach the
                    // active lane.
                    float laneZDelta = laneZ - laneZPos;

                    if (target.GetComponent<Board>().waiting)
                    {
                        // While waiting, laneZPos eases 30% of the gap per 60 fps frame instead of
                        // stepping at a fixed rate.
                        laneZPos = Mathf.Lerp(laneZPos, laneZ, Time.smoothDeltaTime * 60 * 0.3f);
                    }
                    else
                    {
                        // Otherwise laneZPos moves at a constant 0.02 units per 60 fps frame and
                        // snaps once within 0.02; a lane 1 unit away takes about 50 frames.
                        if (Mathf.Abs(laneZDelta) > 0.01f * 2)
                        {
                            laneZPos += Mathf.Sign(laneZDelta) * 0.01f * Time.smoothDeltaTime * 60 * 2;
                        }
                        else
                        {
                            laneZPos = laneZ;
                        }   
                    }

                    // Final position
                    float aspectRatio = (1/1.77777777777f);
                    // Tangent of half the vertical field of view, about 0.577 at 60 degrees.
                    // aspectRatio is the inverse of 16:9, 0.5625.
                    float camTanHalfFov = Mathf.Tan(Mathf.Deg2Rad * camera.fieldOfView / 2.0f);
                    // Reference point at the ramp's horizontal centre and bottom, at the depth of
                    // lane 0; the distance from it drives how far back the camera sits.
                    Vector3 leftLanePos = new Vector3(rampBounds.bounds.min.x + rampBounds.bounds.extents.x, rampBounds.bounds.min.y, target.GetComponent<Board>().ramp.lanes[0].transform.position.z);
                    float laneCenterDistance = (target.transform.position - leftLanePos).magnitude;
                    float boardDetectorDistance = laneCenterDistance / 2 / aspectRatio / camTanHalfFov;
                    boardDetectorDistance = boardDetectorDistance * 0.9f;
                    float minBoardDetectorDistance = 12.2f;
                    float maxBoardDetectorDistance = 20f;
                    // Example: a distance of 8 at 60 degrees gives 4 / 0.5625 / 0.577 ≈ 12.3, then
                    // ≈ 11.1 after the 0.9 factor, clamped up to 12.2.
                    boardDetectorDistance = Mathf.Clamp(boardDetectorDistance, minBoardDetectorDistance, maxBoardDetectorDistance);
                    // Stored as negative depth, and kept for later frames and other modes.
                    zOffset = -boardDetectorDistance;
                    
                    // laneZPos, not the lane's true z, is used here, so depth follows the
                    // rate-limited lane transition.
                    float finalZ = laneZPos + zOffset + GameState.Instance.cameraZoom;

                    if (target.GetComponent<Board>().waiting)
                    {
                        // While waiting, x/y and z ease separately at 10% and 7.5% per 60 fps
                        // frame. The z target equals finalZ.
                        transform.position = Vector3.Lerp(transform.position, new Vector3(posX, posY, transform.position.z), Time.smoothDeltaTime*60*0.1f);
                        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, laneZPos + zOffset + GameState.Instance.cameraZoom), Time.smoothDeltaTime*60*0.075f);
                    }
                    else
                    {
                        // x and y follow at shiftSpeed, while z closes 90% of its gap per 60 fps
                        // frame, nearly snapping.
                        transform.position = new Vector3(newPos.x, newPos.y, Mathf.Lerp(transform.position.z, finalZ, Time.smoothDeltaTime*60*0.9f));
                    }
                    // Final camera rotation
                    transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.identity, Time.smoothDeltaTime*60*0.1f);
                }
                // Behind view - simple
                else if (GameState.Instance.cameraMode == 0)
                {
                    // Fixed pose: centre and bottom of the current cameraBounds at the
                    // scene-placed depth plus cameraZoom, with no smoothing.
                    transform.position = new Vector3(cameraBounds.bounds.min.x + cameraBounds.bounds.extents.x, cameraBounds.bounds.min.y, originalPos.z + GameState.Instance.cameraZoom);
                    transform.rotation = Quaternion.identity;
                }
                // Behind view - clamped
                else if (GameState.Instance.cameraMode == 1 || GameState.Instance.cameraMode == 3 || GameState.Instance.cameraMode == 4 || GameState.Instance.cameraMode == 5)
                {
                    if (GameState.Instance.cameraMode == 1 || GameState.Instance.cameraMode == 3 || GameState.Instance.cameraMode == 5)
                    {
                        // Modes 1 and 3 use the nearer offset and the configured field of view.
                        zOffset = -10f;
                        camera.fieldOfView = GameState.Instance.cameraFov;
                    }
                    else
                    {
                        // Mode 4 sits further back with a fixed narrower 40-degree view.
                        zOffset = -15f;
                        camera.fieldOfView = 40f;
                    }

                    // Ramp bounds clamping
                    Vector3 targetPos = rampBounds.bounds.ClosestPoint(target.transform.position);

                    if(target.GetComponent<Board>().currentTrick == Board.HandplantTrick)
                    {
                        // During a handplant, the height comes from the board skeleton rather than
                        // the target, while x and z stay the target's; the result is then clamped
                        // into the ramp bounds.
                        targetPos = rampBounds.bounds.ClosestPoint(new Vector3(target.transform.position.x, target.GetComponent<Board>().character.GetComponent<GameCharacter>().boardSkeleton.transform.position.y, target.transform.position.z));
                    }

                    Bounds clampingBounds = cameraBounds.bounds;
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.min.x - GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.max.x + GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    // The target is clamped into the widened box, so any height above the box's
                    // top appears below as a positive verticalDist.
                    Vector3 cameraTargetPos = clampingBounds.ClosestPoint(target.transform.position);

                    // Camera bounds clamping
                    float verticalDist = target.transform.position.y - cameraTargetPos.y;
                    // Each unit above the box adds a third to the zoom target: 3 units above gives
                    // a target of 2, which moves the camera 2 units further back. Inside the box
                    // the zoom returns toward 1.
                    if(verticalDist > 0)
                    {
                        currentZoom = Mathf.Lerp(currentZoom, 1f + verticalDist / 3, zoomSpeed);
                    }
                    else
                    {
                        currentZoom = Mathf.Lerp(currentZoom, 1f, zoomSpeed);
                    }

                    // Default follow fraction; crashes and handplants below may lower it.
                    float shiftSpeed = 0.3f;
                    
                    // Crash - track vaulter
                    if(target.GetComponent<Board>().crashed)
                    {
                        targetPos = target.GetComponent<Board>().character.GetComponent<GameCharacter>().target.position;
                        shiftSpeed = 0.1f;
                    }
                    // Major tricks
                    if (target.GetComponent<Board>().currentTrick == Board.HandplantTrick)
                    {
                        shiftSpeed = 0.1f;
                    }
                    // This check runs after the crash and handplant checks, so inside its window
                    // its blended value replaces theirs.
                    if (target.GetComponent<Board>().jumpPreviousTrick == Board.HandplantTrick)
                    {
                        if (Time.time - target.GetComponent<Board>().currentTrickStart < 0.2f)
                        {
                            // Example: 0.1 s after currentTrickStart the percentage is 0.5, giving
                            // a shiftSpeed of 0.2; from 0.2 s on, the previous value stands.
                            float percentage = (Time.time - target.GetComponent<Board>().currentTrickStart) / 0.2f;
                       
                            shiftSpeed = Mathf.Lerp(0.1f, 0.3f, percentage);
                        }
                    }
                    
                    // Calculate position in camera bounds
                    float posX = clampingBounds.min.x + clampingBounds.size.x * ((targetPos.x - rampBounds.bounds.min.x) / rampBounds.bounds.size.x);
                    // Same proportional mapping from ramp bounds into the widened camera bounds as
                    // in the side view.
                    float posY = clampingBounds.min.y + clampingBounds.size.y * ((targetPos.y - rampBounds.bounds.min.y) / rampBounds.bounds.size.y);
                    
                    // Lerp to calculated position
                    Vector3 newPos = Vector2.Lerp(transform.position, new Vector2(posX, posY), Time.smoothDeltaTime*60*shiftSpeed);
                    
                    // Z-axis transition between lanes - if lane camera
                    float laneZ = 0;
                    float cameraZ = 0;
                    if (GameState.Instance.cameraMode == 5)
                    {
                        float laneLerpSpeed = 0.01f;
                        Vector3 updatedLanePos = target.GetComponent<Board>().ramp.lanes[target.GetComponent<Board>().activeLane].transform.position;
                        laneZ = updatedLanePos.z;
                        float targetLaneZPos = laneZ + zOffset + GameState.Instance.cameraZoom - currentZoom*2;
                        float delta = transform.position.z - targetLaneZPos;
                        
                        // transition between lanes logic
                        if (Mathf.Abs(delta) > laneLerpSpeed)
                        {
                            // Minor adjustment
                            if (Mathf.Abs(delta) < 2.1f)
                            {
                                cameraZ = transform.position.z - Mathf.Sign(delta) * laneLerpSpeed * Time.smoothDeltaTime * 60; 
                            }
                            // Jump adjustment
                            else
                            {
                                cameraZ = transform.position.z - Mathf.Sign(delta) * laneLerpSpeed * Time.smoothDeltaTime * 60 * 3; 
                            }
                        }
                        else
                        {
                            cameraZ = targetLaneZPos;
                        }
                    }
                    // Else - track board
                    else
                    {
                        // Mode 3 follows the board model's depth; mode 4, and mode 1 when it
                        // reaches this else branch, keep laneZ at 0, so their depth target is
                        // fixed.
                        if (GameState.Instance.cameraMode == 3)
                        {
                            laneZ = target.GetComponent<Board>().model.transform.position.z;
                        }
                        float laneSmoothingSpeed = 0.05f;
                        // Closes 5% of the depth gap per 60 fps frame.
                        cameraZ = Mathf.Lerp(transform.position.z, laneZ + zOffset + GameState.Instance.cameraZoom - currentZoom*2, Time.smoothDeltaTime*60*laneSmoothingSpeed);
                    }

                    if (target.GetComponent<Board>().waiting)
                    {
                        // While waiting, all three axes ease together at 15% per 60 fps frame, and
                        // the x/y easing ignores shiftSpeed.
                        transform.position = Vector3.Lerp(transform.position, new Vector3(posX, posY, laneZ + zOffset + GameState.Instance.cameraZoom - currentZoom*2), Time.smoothDeltaTime*60*0.15f);
                    }
                    else
                    {
                        // Normal follow: x and y come from the shiftSpeed lerp and z from cameraZ.
                        transform.position = new Vector3(newPos.x, newPos.y, cameraZ);
                    }
                    // Final camera rotation
                    transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.identity, Time.smoothDeltaTime*60*0.15f);
                }
                // Behind view from above - simple
                else if(GameState.Instance.cameraMode == 2 || GameState.Instance.cameraMode == 6 || GameState.Instance.cameraMode == 7)
                {
                    // Ramp bounds clamping
                    Vector3 targetPos = rampBounds.bounds.ClosestPoint(target.transform.position);

                    // Default follow fraction; a crash or handplant changes it below.
                    float shiftSpeed = 0.3f; 

                    // Depth smoothing rate used by mode 2.
                    float newZoomSpeed = 0.05f;
                    
                    // Crash - track vaulter
                    if(target.GetComponent<Board>().crashed)
                    {
                        targetPos = target.GetComponent<Board>().character.transform.position;
                    }

                    Bounds clampingBounds = cameraBounds.bounds;
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.min.x - GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    clampingBounds.Encapsulate(new Vector3(clampingBounds.max.x + GameState.Instance.cameraOffset, clampingBounds.min.y, 0));
                    // Clamping into the widened box gives the height for the zoom step below.
                    Vector3 cameraTargetPos = clampingBounds.ClosestPoint(target.transform.position);

                    // Camera bounds clamping
                    float verticalDist = target.transform.position.y - cameraTargetPos.y;
                    if(verticalDist > 0)
                    {
                        currentZoom = Mathf.Lerp(currentZoom, 1f + verticalDist / 3, zoomSpeed);
                    }
                    else
                    {
                        currentZoom = Mathf.Lerp(currentZoom, 1f, zoomSpeed);
                    }
                    
                    // Crash; track vaulter
                    if(target.GetComponent<Board>().crashed)
                    {
                        targetPos = target.GetComponent<Board>().character.GetComponent<GameCharacter>().target.position;
                        shiftSpeed = 0.1f;
                    }
                    // Major tricks
                    if (target.GetComponent<Board>().currentTrick == Board.HandplantTrick)
                    {
                        shiftSpeed = 0.1f;
                    }
                    else if (target.GetComponent<Board>().jumpPreviousTrick == Board.HandplantTrick)
                    {
                        // Here the post-handplant blend applies only when no handplant is current,
                        // and it ramps from 0.1 to 0.3 over 0.2 s.
                        if (Time.time - target.GetComponent<Board>().currentTrickStart < 0.2f)
                        {
                            float percentage = (Time.time - target.GetComponent<Board>().currentTrickStart) / 0.2f;
                       
                            shiftSpeed = Mathf.Lerp(0.1f, 0.3f, percentage);
                        }
                    }
                    
                    // Calculate position in camera bounds
                    float posX = clampingBounds.min.x + clampingBounds.size.x * ((targetPos.x - rampBounds.bounds.min.x) / rampBounds.bounds.size.x);
                    float posY = clampingBounds.min.y + clampingBounds.size.y * ((targetPos.y - rampBounds.bounds.min.y) / rampBounds.bounds.size.y);
                    
                    // Lerp to calculated position
                    Vector3 newPos = Vector2.Lerp(transform.position, new Vector2(posX, posY), Time.smoothDeltaTime*60*shiftSpeed);
                    
                    // Z-axis transition between lanes - if lane camera
                    float laneZ = 0;
                    float cameraZ = 0;
                    // Modes 6 and 7 step the depth toward the active lane at a limited rate
                    // instead of easing.
                    if (GameState.Instance.cameraMode == 6 || GameState.Instance.cameraMode == 7)
                    {
                        float laneLerpSpeed = 0.01f;

                        Vector3 updatedLanePos = GameState.Instance.board.ramp.lanes[target.GetComponent<Board>().activeLane].transform.position;
                        laneZ = updatedLanePos.z;
                        
                        // zOffset is not set in this branch, so the value left by the last mode
                        // that set it is used here.
                        float targetLaneZPos = laneZ + zOffset + GameState.Instance.cameraZoom - currentZoom*2;
                        float delta = transform.position.z - targetLaneZPos;
                        
                        
                        // transition between lanes logic
                        if (Mathf.Abs(delta) > laneLerpSpeed)
                        {
                            // Minor adjustment
                            if (Mathf.Abs(delta) < 2.1f)
                            {
                                // Gaps under 2.1 units close by 0.01 per 60 fps frame.
                                cameraZ = transform.position.z - Mathf.Sign(delta) * laneLerpSpeed * Time.smoothDeltaTime * 60; 
                            }
                            // Jump adjustment
                            else
                            {
                                // Larger gaps close twice as fast, 0.02 per 60 fps frame; a 3-unit
                                // gap takes about 150 frames.
                                cameraZ = transform.position.z - Mathf.Sign(delta) * laneLerpSpeed * Time.smoothDeltaTime * 60 * 2; 
                            }
                        }
                        else
                        {
                            // Snaps to the target depth once within 0.01, ending the stepping.
                            cameraZ = targetLaneZPos;
                        }
                    }
                    // Else - track board
                    else
                    {
                        // Mode 2 keeps laneZ at 0, so its depth eases toward a fixed value of
                        // zOffset plus cameraZoom minus the zoom term.
                        cameraZ = Mathf.Lerp(transform.position.z, laneZ + zOffset + GameState.Instance.cameraZoom - currentZoom*2, Time.smoothDeltaTime*60*newZoomSpeed);
                    }
                    
                    if (GameState.Instance.cameraMode == 2 || GameState.Instance.cameraMode == 6)
                    {
                        // Modes 2 and 6 pin x and y to the centre and bottom of cameraBounds; only
                        // depth and rotation follow the target.
                        transform.position = new Vector3(cameraBounds.bounds.min.x + cameraBounds.bounds.extents.x, cameraBounds.bounds.min.y, cameraZ);
                        Vector3 heightDifference = (new Vector3(posX, posY, target.transform.position.z)) - transform.position;
                        // The camera turns toward the mapped point at the target's depth, closing
                        // 20% of the rotation gap per 60 fps frame.
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(heightDifference), Time.smoothDeltaTime * 60 * 0.2f);
                    }
                    else
                    {
                        // Mode 7 places the camera using the unwidened cameraBounds.
                        Bounds cbounds = cameraBounds.bounds;
                        float percentX = (targetPos.x - rampBounds.bounds.min.x) / rampBounds.bounds.size.x;
                        float cposX =  cbounds.min.x + cbounds.size.x*percentX;
                        float percentY = (targetPos.y - rampBounds.bounds.min.y) / rampBounds.bounds.size.y;
                        float cposY =  cbounds.min.y + cbounds.size.y*percentY;
                        newPos = Vector2.Lerp(transform.position, new Vector2(cposX, cposY), Time.smoothDeltaTime*60*shiftSpeed);
                        transform.position = new Vector3(newPos.x, newPos.y, cameraZ);
                        // The look-at point still uses the widened-box mapping, so the aim can
                        // differ from the position mapping when cameraOffset is non-zero.
                        Vector3 heightDifference = (new Vector3(posX, posY, target.transform.position.z)) - transform.position;
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(heightDifference), Time.smoothDeltaTime * 60 * 0.2f);
                    }
                }
            }
        }
    }
}
