/*
 * Simulates the player's run on the half-pipe as a small state machine. After Reset, Update does
 * nothing but wait for a tap that starts DropIn. After that it calls Ride while onRamp is true and
 * Fly otherwise. Ride moves the board along x and either launches it at the wall or starts a
 * handplant. Fly applies gravity and turns held input into spin, then calls Land on touching down;
 * Land crashes, or scores the jump and adjusts speed. runId and saveMeCount let coroutines from an
 * earlier run or life notice they are stale and do nothing.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The player on the half-pipe. After the drop-in the board rides from wall to wall in its lane and
/// flies up at each wall; holding a touch in the air spins it, the trick buttons add tricks, and the
/// landing angle decides between a scoring landing and a crash. A crash leads to Save Me.
/// </summary>
public class Board : MonoBehaviour
{
    /// <summary>
    /// Downward acceleration in units per second squared, used both in Fly and in Ride's apex
    /// estimate.
    /// </summary>
    private const float Gravity = 20f;
    private const int MaxHype = 10;
    private const int FlipPoints = 100;
    private const int HandplantPoints = 150;
    /// <summary>
    /// Seconds between a crash and the switch to the Save Me state.
    /// </summary>
    private const float CrashDelay = 1.5f;
    /// <summary>
    /// The UIGame trick codes (1-based into UIGame.trickNames) of the Data tricks, by mecanim id.
    /// </summary>
    private static readonly int[] trickCodes = { 1, 2, 4, 5, 3, 7 };
    /// <summary>
    /// TrickButton refuses a new trick only when currentTrick is above this code, so a button trick
    /// can replace a spin but nothing else.
    /// </summary>
    private const int SpinTrick = 1;
    public const int HandplantTrick = 6;

    public Ramp ramp;
    public GameObject character;
    public GameObject model;
    public Animator anim;
    public AudioSource boardSfx;

    /// <summary>
    /// Index into ramp.lanes; LaneZ reads it every frame, so changing it moves the board to that
    /// lane at once.
    /// </summary>
    public int activeLane;
    public bool crashed;
    public bool waiting = true;
    public bool onRamp = true;
    public bool dropInRunning;
    public int currentTrick;
    public int jumpPreviousTrick;
    public float currentTrickStart;

    public int score;
    public bool newBestScore;
    public int jumpCount;
    public int flipCount;
    public int longestStreak;
    public float maxHeight;
    public int pickups;
    public int saveMeCount;

    /// <summary>
    /// Start at -1 so the first Reset loads the model for any selected id other than -1.
    /// </summary>
    private int characterId = -1;
    private int boardId = -1;
    /// <summary>
    /// Each Reset increments this; coroutines capture it and stop or skip their work once it has
    /// changed.
    /// </summary>
    private int runId;
    private bool runEnded;
    /// <summary>
    /// Either 1 or -1; Land and HandPlantFinished flip it for the next leg across the ramp.
    /// </summary>
    private float direction = 1f;
    private float speed;
    private float verticalSpeed;
    private float rotation;
    private float spinSpeed;
    /// <summary>
    /// Seconds of coasting spin left after the touch is released.
    /// </summary>
    private float inertiaLeft;
    private bool spinning;
    private int trickPoints;
    private int streak;
    private bool handplantQueued;
    private bool handplant;
    /// <summary>
    /// Far in the past, so the first launch is not held back by the pickup delay.
    /// </summary>
    private float lastPickupTime = -100f;

    private GameState gs { get { return GameState.Instance; } }

    public void Reset()
    {
        // Invalidates any DropIn or CrashCoroutine still pending from the previous run.
        runId++;
        score = jumpCount = flipCount = longestStreak = pickups = saveMeCount = streak = trickPoints = 0;
        maxHeight = 0;
        crashed = newBestScore = dropInRunning = runEnded = spinning = handplant = handplantQueued = false;
        waiting = onRamp = true;
        currentTrick = jumpPreviousTrick = 0;
        direction = 1f;
        rotation = verticalSpeed = 0;
        speed = gs.boardSpeedInitial;
        // Starts at the left wall, heading towards +x.
        transform.position = new Vector3(-ramp.width / 2f, 0, LaneZ());
        transform.rotation = Quaternion.identity;
        boardSfx.Stop();
        gs.uiGame.scoreText.text = score.ToString();
        gs.uiGame.pickupText.text = pickups.ToString();

        // Rebuilds the character only when the selection changed since the last Reset.
        if (characterId != gs.data.selectedCharacterId)
        {
            if (character != null)
            {
                DestroyImmediate(character);
            }
            characterId = gs.data.selectedCharacterId;
            character = Instantiate(Resources.Load(GameState.prefabsPath + gs.data.GetCharacter(characterId).prefab_name), transform, false) as GameObject;
            character.SetActive(true);
            character.GetComponent<GameCharacter>().SetRimLight(gs.rimLightOn);
            anim = character.GetComponentInChildren<Animator>();
        }
        if (boardId != gs.data.selectedBoardId)
        {
            boardId = gs.data.selectedBoardId;
            // The board prefab is instantiated only to copy its mesh and material onto the
            // existing model, then destroyed.
            GameObject boardModel = Instantiate(Resources.Load(GameState.prefabsPath + gs.data.GetBoard(boardId).prefab_name), Vector3.zero, Quaternion.identity) as GameObject;
            model.GetComponent<MeshFilter>().mesh = boardModel.GetComponent<MeshFilter>().mesh;
            model.GetComponent<MeshRenderer>().material = boardModel.GetComponent<MeshRenderer>().material;
            DestroyImmediate(boardModel);
        }
    }

    public IEnumerator DropIn()
    {
        int run = runId;
        dropInRunning = true;
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_dropIn, transform.position, pitchVariance.Mild, 1f);
        for (float t = 0; t < 0.5f; t += Time.deltaTime)
        {
            yield return null;
            // If Reset ran during the wait, abandon so the new run stays waiting.
            if (run != runId)
            {
                yield break;
            }
        }
        dropInRunning = false;
        waiting = false;
        boardSfx.loop = true;
        boardSfx.Play();
    }

    void Update()
    {
        // Frozen outside the Game state, while crashed, during a handplant (until
        // HandPlantFinished), and while time is paused.
        if (GameState.currentGameState != gameState.Game || crashed || handplant || Time.deltaTime == 0)
        {
            return;
        }
        if (waiting)
        {
            // dropInRunning stops repeated taps from starting a second DropIn.
            if (gs.tutorialComplete && !dropInRunning && Input.GetMouseButtonDown(0))
            {
                anim.SetTrigger("dropIn");
                StartCoroutine(DropIn());
            }
            return;
        }
        float dt = Time.deltaTime * gs.gameSpeed;
        if (onRamp)
        {
            Ride(dt);
        }
        else
        {
            Fly(dt);
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, LaneZ());
        // Rotation is in degrees; multiplying by direction mirrors the spin on the return leg.
        transform.rotation = Quaternion.Euler(0, 0, -rotation * direction);
        gs.uiGame.scoreText.text = score.ToString();
        gs.uiGame.pickupText.text = pickups.ToString();
    }

    private void Ride(float _dt)
    {
        float halfWidth = ramp.width / 2f;
        float x = transform.position.x + direction * speed * _dt;
        // A tap close enough to the wall queues a handplant: with width 20 and
        // maxEdgeTrickDistance 2, x = 8.5 gives 10 - 8.5 = 1.5 and queues it.
        if (Input.GetMouseButtonDown(0) && halfWidth - Mathf.Abs(x) <= gs.maxEdgeTrickDistance)
        {
            handplantQueued = true;
        }
        if (Mathf.Abs(x) < halfWidth)
        {
            transform.position = new Vector3(x, 0, LaneZ());
            return;
        }
        transform.position = new Vector3(halfWidth * direction, 0, LaneZ());
        // The handplant keeps the board on the ramp; Update stays frozen until HandPlantFinished.
        if (handplantQueued)
        {
            handplantQueued = false;
            handplant = true;
            StartTrick(HandplantTrick, HandplantPoints);
            anim.SetTrigger("handplant");
            return;
        }
        // Launch at the wall.
        onRamp = false;
        // Vertical launch speed equals the riding speed, so faster riding flies higher.
        verticalSpeed = speed;
        jumpCount++;
        rotation = spinSpeed = inertiaLeft = 0;
        spinning = false;
        trickPoints = 0;
        // Peak height for this launch: speed 10 gives 100 / 40 = 2.5, and the pickup is placed at
        // 80% of it, 2.0.
        float apex = speed * speed / (2f * Gravity);
        // Pickups are rate-limited by the character's pickup delay.
        if (Time.time - lastPickupTime >= Character().GetPickupDelay())
        {
            lastPickupTime = Time.time;
            gs.SpawnPickup(new Vector3(transform.position.x, apex * 0.8f, LaneZ()), activeLane);
        }
        // A forgiven bad landing (step 3) sends the tutorial back to step 2 before the next
        // take-off.
        if (!gs.tutorialComplete && gs.uiGame.tutorialStep == 3)
        {
            gs.uiGame.tutorialStep = 2;
        }
        if (!gs.tutorialComplete && (gs.uiGame.tutorialStep == 1 || gs.uiGame.tutorialStep == 2))
        {
            // Tap and hold to spin: the tutorial stops the take-off until the tap.
            gs.uiGame.ContinueTutorial();
        }
        else if (gs.tutorialComplete && !gs.trickTutorialComplete && gs.data.GetActiveTrickCount() > 1)
        {
            gs.uiGame.StepNewTrick();
        }
    }

    private void Fly(float _dt)
    {
        // Velocity is updated before position, so the same frame's gravity already affects y.
        verticalSpeed -= Gravity * _dt;
        float y = transform.position.y + verticalSpeed * _dt;
        maxHeight = Mathf.Max(maxHeight, y);

        if (Input.GetMouseButton(0))
        {
            // On the first held frame, spin speed resets to its base, and a spin trick starts only
            // if no trick is active yet.
            if (!spinning)
            {
                spinning = true;
                spinSpeed = gs.boardRotationSpeed;
                if (currentTrick == 0)
                {
                    StartTrick(SpinTrick, 0);
                }
            }
            // spinSpeed is in turns per second, growing up to the cap; at 1 turn per second, half
            // a second adds 180 degrees.
            spinSpeed = Mathf.Min(spinSpeed + gs.boardRotationGrowth * _dt, gs.maxBoardRotationSpeed);
            // Every held frame refills the coasting time.
            inertiaLeft = gs.inertiaDuration;
            rotation += spinSpeed * 360f * _dt;
            gs.uiGame.UpdateTrickScore(JumpScore(Flips()));
        }
        else if (inertiaLeft > 0)
        {
            // After the finger lifts the spin carries on, slowing to a stop over the inertia time.
            rotation += spinSpeed * gs.inertiaSpeedPercentage * (inertiaLeft / gs.inertiaDuration) * 360f * _dt;
            // Coasting speed fades linearly to zero as inertiaLeft runs out.
            inertiaLeft -= _dt;
        }

        if (y > 0)
        {
            transform.position = new Vector3(transform.position.x, y, LaneZ());
            return;
        }
        transform.position = new Vector3(transform.position.x, 0, LaneZ());
        Land();
    }

    private void Land()
    {
        // Deviation is the distance from upright: rotation 700 gives angle 340 and deviation 20,
        // and Flips rounds 700 / 360 to 2.
        float angle = rotation % 360f;
        float deviation = Mathf.Min(angle, 360f - angle);
        int flips = Flips();
        onRamp = true;
        spinning = false;
        inertiaLeft = 0;

        if (deviation > gs.highLandingAngleThreshold)
        {
            if (gs.tutorialComplete)
            {
                Crash();
                return;
            }
            // The tutorial forgives the landing and tells how to land.
            gs.uiGame.tutorialStep = 3;
            gs.uiGame.ContinueTutorial();
            // The forgiven tutorial landing earns nothing.
            flips = 0;
            trickPoints = 0;
        }
        // A trick that earned nothing, such as a spin under half a turn, is cleared without
        // scoring, so the streak is left as it was.
        if (flips == 0 && trickPoints == 0 && currentTrick != 0)
        {
            gs.uiGame.HideTrickInfo();
            currentTrick = 0;
        }

        if (flips > 0 || trickPoints > 0)
        {
            Score(JumpScore(flips));
            flipCount += flips;
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_landingSuccess, transform.position, pitchVariance.Mild, 1f);
            // The pinata is granted once until ClearPinata; it needs its UTC time reached and at
            // least 3 jumps this run.
            if (!gs.pickedUpPinata && gs.pinataTime <= DateTime.UtcNow && jumpCount >= 3)
            {
                gs.pickedUpPinata = true;
                gs.pinataCount++;
                gs.gameUI.ShowPinataNotification();
            }
        }

        float acceleration = gs.data.GetBoard(gs.data.selectedBoardId).GetAcceleration();
        float topSpeed = Mathf.Min(gs.boardSpeedMax, gs.data.GetBoard(gs.data.selectedBoardId).GetMaxSpeed());
        // A landing within the low threshold speeds up by the board's acceleration; any other
        // non-crash landing slows down. The result is clamped to the range from boardSpeedMin to
        // the lower of the two maxima.
        speed += deviation <= gs.lowLandingAngleThreshold ? acceleration * gs.speedUpValue : -gs.speedDownValue;
        speed = Mathf.Clamp(speed, gs.boardSpeedMin, topSpeed);

        // The first landing with a flip finishes the tutorial.
        if (!gs.tutorialComplete && flips > 0)
        {
            gs.uiGame.tutorialStep = 4;
            gs.uiGame.ContinueTutorial();
            gs.tutorialComplete = true;
        }
        rotation = 0;
        direction = -direction;
    }

    /// <summary>
    /// Adds a landed jump's score: a trick that differs from the last jump's grows the streak, the
    /// same trick starts it again.
    /// </summary>
    private void Score(int _points)
    {
        // For example, spin, kickflip, spin gives streaks 1, 2, 3, while spin then spin resets the
        // streak to 1.
        streak = currentTrick == jumpPreviousTrick ? 1 : streak + 1;
        longestStreak = Mathf.Max(longestStreak, streak);
        score += _points;
        gs.uiGame.UpdateTrickScore(_points);
        gs.uiGame.HideTrickInfo();
        gs.uiGame.SetHype(Mathf.Min(streak, MaxHype), MaxHype);
        jumpPreviousTrick = currentTrick;
        currentTrick = 0;
        trickPoints = 0;
    }

    private int Flips()
    {
        return Mathf.RoundToInt(rotation / 360f);
    }

    private float Multiplier()
    {
        // Streak bonus of 10% per step, capped at MaxHype: with a character multiplier of 1.5 and
        // a streak of 3, 1.5 × 1.3 = 1.95.
        return Character().GetScoreMultiplier() * (1f + Mathf.Min(streak, MaxHype) * 0.1f);
    }

    private int JumpScore(int _flips)
    {
        // Jumps that combine flips with trick points get an extra percentage.
        float combined = _flips > 0 && trickPoints > 0 ? 1f + gs.trickPercentageDifference : 1f;
        // For example, 2 flips, no trick points and a multiplier of 1.3 give 200 × 1.3 = 260.
        return Mathf.RoundToInt((_flips * FlipPoints + trickPoints) * Multiplier() * combined);
    }

    private void StartTrick(int _trickCode, int _points)
    {
        currentTrick = _trickCode;
        currentTrickStart = Time.time;
        // Points accumulate across tricks in one jump; a spin adds 0.
        trickPoints += _points;
        gs.uiGame.StartTrickInfo(_trickCode, _points, Multiplier());
    }

    /// <summary>
    /// A trick button: starts the trick of Data.tricks[_index] in the air.
    /// </summary>
    public void TrickButton(int _index)
    {
        // Any press advances the trick tutorial, even when the trick itself is refused below.
        if (!gs.trickTutorialComplete)
        {
            gs.uiGame.StepNewTrickComplete();
        }
        if (onRamp || crashed || waiting || currentTrick > SpinTrick)
        {
            return;
        }
        Data.Trick trick = gs.data.tricks[_index];
        // mecanim_id indexes trickCodes, so it must be from 0 to 5.
        StartTrick(trickCodes[trick.mecanim_id], trick.points);
        anim.SetFloat("trick", trick.mecanim_id);
        anim.SetTrigger("trick");
    }

    public void HandPlantFinished()
    {
        if (!handplant)
        {
            return;
        }
        handplant = false;
        // With zero flips the combined bonus never applies: 150 × the multiplier.
        Score(JumpScore(0));
        direction = -direction;
    }

    private void Crash()
    {
        crashed = true;
        boardSfx.Stop();
        anim.SetTrigger("crash");
        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_landingFail, transform.position, pitchVariance.Mild, 1f);
        gs.uiGame.HideTrickInfo();
        gs.uiGame.SetHype(0, MaxHype);
        streak = 0;
        currentTrick = 0;

        // Location bests are saved at each crash, so a run continued with Save Me can update them
        // again.
        Data.Location location = gs.data.GetLocation(gs.data.selectedLocationId);
        if (score > location.highscore)
        {
            location.highscore = score;
            newBestScore = true;
        }
        location.flips = Mathf.Max(location.flips, flipCount);
        location.highestVert = Mathf.Max(location.highestVert, maxHeight);
        // Passing the run and life counters lets a later Reset or SaveMe cancel the pending state
        // change.
        StartCoroutine(CrashCoroutine(runId, saveMeCount));
    }

    private IEnumerator CrashCoroutine(int _run, int _saveMeCount)
    {
        yield return new WaitForSeconds(CrashDelay);
        if (_run == runId && _saveMeCount == saveMeCount && crashed && GameState.currentGameState == gameState.Game)
        {
            gs.gameUI.ChangeState(gameState.SaveMe);
        }
    }

    /// <summary>
    /// Continues the crashed run from the ramp, keeping its score.
    /// </summary>
    public void SaveMe()
    {
        // Resumes at the current x with the same direction and speed; the streak was already
        // zeroed by Crash.
        crashed = false;
        saveMeCount++;
        onRamp = true;
        rotation = 0;
        transform.position = new Vector3(transform.position.x, 0, LaneZ());
        boardSfx.Play();
    }

    /// <summary>
    /// Ends the run once, when it reaches Game Over: the score's bonus coins and the run count.
    /// </summary>
    public void EndRun()
    {
        // Runs at most once per run, and not for a run that never dropped in.
        if (runEnded || waiting)
        {
            return;
        }
        runEnded = true;
        gs.gamesPlayed++;
        // One coin per full 300 points: 1,250 points gives 4.
        gs.coinsCount += Mathf.FloorToInt(score / 300f);
    }

    public void ClearPinata()
    {
        gs.pickedUpPinata = false;
    }

    private Data.Character Character()
    {
        return gs.data.GetCharacter(gs.data.selectedCharacterId);
    }

    private float LaneZ()
    {
        return ramp.lanes[activeLane].transform.position.z;
    }
}
