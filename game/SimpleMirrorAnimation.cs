/*
 * Reapplies each frame's animated pose with bone rotations swapped between the left and right
 * sides and quaternion components optionally negated, producing a mirrored pose. Update only keeps
 * the per-bone XY flags in step with the master mirrorXY flag. LateUpdate, which Unity runs after
 * animation has been evaluated, first reads every assigned bone's local rotation combined with its
 * Euler offset into a private field. Then, if any mirror flag is on, it writes those stored
 * rotations back through Mirror, sending left-side values to right-side bones and the reverse. The
 * board gets the same treatment plus a sign flip of its local x position.
 */
using UnityEngine;

public class SimpleMirrorAnimation : MonoBehaviour
{

	/// <summary>
	/// Axis flags passed straight to Mirror for every bone; each one, when set, negates that
	/// component of the stored rotation quaternion.
	/// </summary>
	public bool mirrorX;
	public bool mirrorY;
	public bool mirrorZ;
	/// <summary>
	/// Enables the mirror pass in LateUpdate but is not passed to Mirror, so on its own it swaps
	/// the sides without negating any component.
	/// </summary>
	public bool mirrorYZ;
	public bool mirrorXY;
	/// <summary>
	/// Latch that makes Update copy mirrorXY into the per-bone flags only once each time it becomes
	/// true, so per-bone flags changed afterwards in the Inspector stay changed until mirrorXY is
	/// cleared.
	/// </summary>
	private bool alreadySet;

	/// <summary>
	/// Each bone has the same trio: the Transform to drive, which may be left unassigned; an XY
	/// flag that Update keeps in step with mirrorXY; and a private rotation captured in LateUpdate
	/// before any bone is written.
	/// </summary>
	public Transform head;
	public bool mirrorHeadXY;
	private Quaternion headRotation;
	public Transform neck;
	public bool mirrorNeckXY;
	private Quaternion neckRotation;

	public Transform spine2;
	public bool mirrorSpine2XY;
	private Quaternion spine2Rotation;
	public Transform spine1;
	public bool mirrorSpine1XY;
	private Quaternion spine1Rotation;
	public Transform spine;
	public bool mirrorSpineXY;
	private Quaternion spineRotation;
	public Transform hips;
	public bool mirrorHipsXY;
	private Quaternion hipsRotation;
	public Transform leftShoulder;
	public bool mirrorLeftShoulderXY;
	private Quaternion leftShoulderRotation;
	public Transform leftArm;
	public bool mirrorLeftArmXY;
	private Quaternion leftArmRotation;
	public Transform leftForeArm;
	public bool mirrorLeftForearmXY;
	private Quaternion leftForeArmRotation;
	public Transform leftHand;
	public bool mirrorLeftHandXY;
	private Quaternion leftHandRotation;
	
	public Transform leftThigh;
	public bool mirrorLeftThighXY;
	private Quaternion leftThighRotation;
	public Transform leftShin;
	public bool mirrorLeftShinXY;
	private Quaternion leftShinRotation;
	public Transform leftFoot;
	public bool mirrorLeftFootXY;
	private Quaternion leftFootRotation;
	
	public Transform leftToe;
	public bool mirrorLeftToeXY;
	private Quaternion leftToeRotation;
	public Transform leftToeEnd;
	public bool mirrorLeftToeEndXY;
	private Quaternion leftToeEndRotation;
	
	
	public Transform rightShoulder;
	public bool mirrorRightShoulderXY;

	private Quaternion rightShoulderRotation;
	public Transform rightArm;
	public bool mirrorRightArmXY;

	
	private Quaternion rightArmRotation;
	public Transform rightForeArm;
	public bool mirrorRightForearmXY;

	private Quaternion rightForeArmRotation;
	public Transform rightHand;
	public bool mirrorRightHandXY;

	private Quaternion rightHandRotation;

	public Transform rightThigh;
	public bool mirrorRightThighXY;

	private Quaternion rightThighRotation;
	public Transform rightShin;
	public bool mirrorRightShinXY;

	private Quaternion rightShinRotation;
	public Transform rightFoot;
	public bool mirrorRightFootXY;

	private Quaternion rightFootRotation;
	
	public Transform rightToe;
	public bool mirrorRightToeXY;

	private Quaternion rightToeRotation;
	public Transform rightToeEnd;
	public bool mirrorRightToeEndXY;

	private Quaternion rightToeEndRotation;
	
	
	/// <summary>
	/// Per-bone Euler angles in degrees, multiplied on the right of the bone's animated local
	/// rotation in LateUpdate. With the default of 1 on every axis, each captured rotation is the
	/// animated one combined with a rotation of one degree about each axis. Setting all three to 0
	/// makes Quaternion.Euler return identity and leaves the animated rotation untouched.
	/// </summary>
	public float headXOffset = 1;
	public float headYOffset = 1;
	public float headZOffset = 1;
	public float neckXOffset = 1;
	public float neckYOffset = 1;
	public float neckZOffset = 1;


	public float spine2XOffset = 1;
	public float spine2YOffset = 1;
	public float spine2ZOffset = 1;
	public float spine1XOffset = 1;
	public float spine1YOffset = 1;
	public float spine1ZOffset = 1;
	public float spineXOffset = 1;
	public float spineYOffset = 1;
	public float spineZOffset = 1;
	public float hipsXOffset = 1;
	public float hipsYOffset = 1;
	public float hipsZOffset = 1;
	public float leftShoulderXOffset = 1;
	public float leftShoulderYOffset = 1;
	public float leftShoulderZOffset = 1;
	public float leftArmXOffset = 1;
	public float leftArmYOffset = 1;
	public float leftArmZOffset = 1;
	public float leftForeArmXOffset = 1;
	public float leftForeArmYOffset = 1;
	public float leftForeArmZOffset = 1;
	public float leftHandXOffset = 1;
	public float leftHandYOffset = 1;
	public float leftHandZOffset = 1;
	
	public float leftThighXOffset = 1;
	public float leftThighYOffset = 1;
	public float leftThighZOffset = 1;
	public float leftShinXOffset = 1;
	public float leftShinYOffset = 1;
	public float leftShinZOffset = 1;
	public float leftFootXOffset = 1;
	public float leftFootYOffset = 1;
	public float leftFootZOffset = 1;
	
	public float leftToeXOffset = 1;
	public float leftToeYOffset = 1;
	public float leftToeZOffset = 1;
	public float leftToeEndXOffset = 1;
	public float leftToeEndYOffset = 1;
	public float leftToeEndZOffset = 1;
	
	
	
	public float rightShoulderXOffset = 1;
	public float rightShoulderYOffset = 1;
	public float rightShoulderZOffset = 1;
	public float rightArmXOffset = 1;
	public float rightArmYOffset = 1;
	public float rightArmZOffset = 1;
	public float rightForeArmXOffset = 1;
	public float rightForeArmYOffset = 1;
	public float rightForeArmZOffset = 1;
	public float rightHandXOffset = 1;
	public float rightHandYOffset = 1;
	public float rightHandZOffset = 1;

	public float rightThighXOffset = 1;
	public float rightThighYOffset = 1;
	public float rightThighZOffset = 1;
	public float rightShinXOffset = 1;
	public float rightShinYOffset = 1;
	public float rightShinZOffset = 1;
	public float rightFootXOffset = 1;
	public float rightFootYOffset = 1;
	
	public float rightFootZOffset = 1;
	
	public float rightToeXOffset = 1;
	public float rightToeYOffset = 1;
	public float rightToeZOffset = 1;
	public float rightToeEndXOffset = 1;
	public float rightToeEndYOffset = 1;
	public float rightToeEndZOffset = 1;

	/// <summary>
	/// The board is handled like a bone but has no opposite side, so it receives its own captured
	/// rotation.
	/// </summary>
	public Transform board;
	public bool mirrorBoardXY;

	private Quaternion boardRotation;
	public float boardXOffset = 1;
	public float boardYOffset = 1;
	public float boardZOffset = 1;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Sets every per-bone XY flag once when mirrorXY turns on; alreadySet stops this from
		// repeating every frame.
		if (mirrorXY && !alreadySet) {
			mirrorHeadXY = true;
			mirrorNeckXY = true;
			mirrorHipsXY = true;
			mirrorLeftArmXY = true;
			mirrorLeftFootXY = true;

			mirrorLeftForearmXY = true;
			mirrorLeftHandXY = true;
			mirrorLeftShinXY = true;
			mirrorLeftShoulderXY = true;
			mirrorLeftThighXY = true;
			mirrorLeftToeEndXY = true;
			mirrorLeftToeXY = true;
			mirrorRightArmXY = true;
			mirrorRightFootXY = true;
			
			mirrorRightForearmXY = true;
			mirrorRightHandXY = true;
			mirrorRightShinXY = true;
			mirrorRightShoulderXY = true;
			mirrorRightThighXY = true;
			mirrorRightToeEndXY = true;
			mirrorRightToeXY = true;
			mirrorSpine1XY = true;
			mirrorSpine2XY = true;
			mirrorSpineXY = true;

			mirrorBoardXY = true;
			alreadySet = true;
		} else if (!mirrorXY) {
			// While mirrorXY is off, every per-bone XY flag is forced false each frame and the
			// latch is reset, so turning mirrorXY on again reruns the block above.
			mirrorHeadXY = false;
			mirrorNeckXY = false;
			mirrorHipsXY = false;
			mirrorLeftArmXY = false;
			mirrorLeftFootXY = false;
			
			mirrorLeftForearmXY = false;
			mirrorLeftHandXY = false;
			mirrorLeftShinXY = false;
			mirrorLeftShoulderXY = false;
			mirrorLeftThighXY = false;
			mirrorLeftToeEndXY = false;
			mirrorLeftToeXY = false;
			mirrorRightArmXY = false;
			mirrorRightFootXY = false;
			
			mirrorRightForearmXY = false;
			mirrorRightHandXY = false;
			mirrorRightShinXY = false;
			mirrorRightShoulderXY = false;
			mirrorRightThighXY = false;
			mirrorRightToeEndXY = false;
			mirrorRightToeXY = false;
			mirrorSpine1XY = false;
			mirrorSpine2XY = false;
			mirrorSpineXY = false;

			mirrorBoardXY = false;
			alreadySet = false;
		}
	}

	/// <summary>
	/// Reads all rotations before writing any. The left and right sides trade values, so if a bone
	/// were written before its opposite was read, the opposite would pick up the already swapped
	/// rotation instead of its own animated one.
	/// </summary>
	void LateUpdate ()
	{
		// An unassigned bone is skipped here, and its field keeps whatever rotation was stored on
		// an earlier frame.
		if (head != null)
		{
			headRotation = head.transform.localRotation * Quaternion.Euler(headXOffset, headYOffset, headZOffset);
		}

		if (neck != null)
		{
			neckRotation = neck.transform.localRotation * Quaternion.Euler(neckXOffset, neckYOffset, neckZOffset);
		}


		if (spine2 != null)
		{
			spine2Rotation = spine2.transform.localRotation * Quaternion.Euler(spine2XOffset, spine2YOffset, spine2ZOffset);
		}

		if (spine1 != null)
		{
			spine1Rotation = spine1.transform.localRotation * Quaternion.Euler(spine1XOffset, spine1YOffset, spine1ZOffset);
		}

		if (spine != null)
		{
			spineRotation = spine.transform.localRotation * Quaternion.Euler(spineXOffset, spineYOffset, spineZOffset);
		}

		if (hips != null)
		{
			hipsRotation = hips.transform.localRotation * Quaternion.Euler(hipsXOffset, hipsYOffset, hipsZOffset);
		}

		if (leftShoulder != null)
		{
			leftShoulderRotation = leftShoulder.transform.localRotation * Quaternion.Euler(leftShoulderXOffset, leftShoulderYOffset, leftShoulderZOffset);
		}

		if (leftArm != null)
		{
			leftArmRotation = leftArm.transform.localRotation * Quaternion.Euler(leftArmXOffset, leftArmYOffset, leftArmZOffset);
		}

		if (leftForeArm != null)
		{
			leftForeArmRotation = leftForeArm.transform.localRotation * Quaternion.Euler(leftForeArmXOffset, leftForeArmYOffset, leftForeArmZOffset);
		}

		if (leftHand != null)
		{
			leftHandRotation = leftHand.transform.localRotation * Quaternion.Euler(leftHandXOffset, leftHandYOffset, leftHandZOffset);
		}

		if (leftThigh != null)
		{
			leftThighRotation = leftThigh.transform.localRotation * Quaternion.Euler(leftThighXOffset, leftThighYOffset, leftThighZOffset);
		}

		if (leftShin != null)
		{
			leftShinRotation = leftShin.transform.localRotation * Quaternion.Euler(leftShinXOffset, leftShinYOffset, leftShinZOffset);
		}

		if (leftFoot != null)
		{
			leftFootRotation = leftFoot.transform.localRotation * Quaternion.Euler(leftFootXOffset, leftFootYOffset, leftFootZOffset);
		}

		if (leftToe != null)
		{
			leftToeRotation = leftToe.transform.localRotation * Quaternion.Euler(leftToeXOffset, leftToeYOffset, leftToeZOffset);
		}

		if (leftToeEnd != null)
		{
			leftToeEndRotation = leftToeEnd.transform.localRotation * Quaternion.Euler(leftToeEndXOffset, leftToeEndYOffset, leftToeEndZOffset);
		}
		

		if (rightShoulder != null)
		{
			rightShoulderRotation = rightShoulder.transform.localRotation * Quaternion.Euler(rightShoulderXOffset, rightShoulderYOffset, rightShoulderZOffset);
		}

		if (rightArm != null)
		{
			rightArmRotation = rightArm.transform.localRotation * Quaternion.Euler(rightArmXOffset, rightArmYOffset, rightArmZOffset);
		}
		
		if (rightForeArm != null)
		{
			rightForeArmRotation = rightForeArm.transform.localRotation * Quaternion.Euler(rightForeArmXOffset, rightForeArmYOffset, rightForeArmZOffset);
		}
		if (rightHand != null)
		{
			rightHandRotation = rightHand.transform.localRotation * Quaternion.Euler(rightHandXOffset, rightHandYOffset, rightHandZOffset);
		}
		
		

		if (rightThigh != null)
		{
			rightThighRotation = rightThigh.transform.localRotation * Quaternion.Euler(rightThighXOffset, rightThighYOffset, rightThighZOffset);
		}
		if (rightShin != null)
		{
			rightShinRotation = rightShin.transform.localRotation * Quaternion.Euler(rightShinXOffset, rightShinYOffset, rightShinZOffset);
		}

		if (rightFoot != null)
		{
			rightFootRotation = rightFoot.transform.localRotation * Quaternion.Euler(rightFootXOffset, rightFootYOffset, rightFootZOffset);
		}
		if (rightToe != null)
		{
			rightToeRotation = rightToe.transform.localRotation * Quaternion.Euler(rightToeXOffset, rightToeYOffset, rightToeZOffset);
		}
		
		if (rightToeEnd != null)
		{
			rightToeEndRotation = rightToeEnd.transform.localRotation * Quaternion.Euler(rightToeEndXOffset, rightToeEndYOffset, rightToeEndZOffset);
		}

		if (board != null) {
			boardRotation = board.transform.localRotation * Quaternion.Euler (boardXOffset, boardYOffset, boardZOffset);
		}



		// Any one flag runs the whole pass. With only mirrorXY set, mirrorX, mirrorY and mirrorZ
		// are all false, so every multiplier in Mirror is 1 and the pass just swaps the sides and
		// applies the offsets.
		if (mirrorYZ || mirrorXY || mirrorX || mirrorY || mirrorZ)
		{
			// Centre-line bones (head, neck, spine chain, hips) get their own captured rotation
			// back.
			Mirror(head, headRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(neck, neckRotation,  mirrorX,  mirrorY,  mirrorZ);

			
			Mirror(spine2, spine2Rotation, mirrorX, mirrorY, mirrorZ);
			Mirror(spine1, spine1Rotation,  mirrorX, mirrorY, mirrorZ);
			Mirror(spine, spineRotation,  mirrorX,  mirrorY,  mirrorZ);
			
			Mirror(hips, hipsRotation, mirrorX, mirrorY, mirrorZ);
			
			// Each right-side bone gets the matching left bone's captured rotation; the block
			// further down does the reverse.
			Mirror(rightShoulder, leftShoulderRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(rightArm, leftArmRotation,mirrorX, mirrorY,  mirrorZ);
			Mirror(rightForeArm, leftForeArmRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(rightHand, leftHandRotation, mirrorX,  mirrorY,  mirrorZ);
	
			Mirror(rightThigh, leftThighRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(rightShin, leftShinRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(rightFoot, leftFootRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(rightToe, leftToeRotation,  mirrorX, mirrorY, mirrorZ);
			Mirror(rightToeEnd, leftToeEndRotation,  mirrorX, mirrorY, mirrorZ);

			
			Mirror(leftShoulder, rightShoulderRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(leftArm, rightArmRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(leftForeArm, rightForeArmRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(leftHand, rightHandRotation, mirrorX, mirrorY, mirrorZ);

			Mirror(leftThigh, rightThighRotation,  mirrorX, mirrorY, mirrorZ);
			Mirror(leftShin, rightShinRotation,  mirrorX, mirrorY, mirrorZ);
			Mirror(leftFoot, rightFootRotation,  mirrorX, mirrorY, mirrorZ);
			Mirror(leftToe, rightToeRotation, mirrorX, mirrorY, mirrorZ);
			Mirror(leftToeEnd, rightToeEndRotation, mirrorX, mirrorY, mirrorZ);

			// The board gets its own rotation back, negated on the same axes as the bones.
			Mirror (board, boardRotation, mirrorX, mirrorY, mirrorZ);

			//to fix weird board offset
			if (board != null)
			{
				// Negates the board's local x position on every frame the mirror pass runs,
				// keeping y and z. For example, a local position of (0.2, 0, 0.5) becomes (-0.2,
				// 0, 0.5).
				board.transform.localPosition = new Vector3(board.transform.localPosition.x * -1, board.transform.localPosition.y, board.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Writes a rotation to one bone. It first restores the captured rotation, then reads it back
	/// and negates the quaternion's x, y and z components for each set flag while keeping w. A null
	/// transform is ignored.
	/// </summary>
	public void Mirror (Transform _gameObject, Quaternion _originalRotation, bool _mirrorX, bool _mirrorY, bool _mirrorZ)
	{
		if (_gameObject != null)
		{
			//flip the rotations back to original, then apply flipped Quaternions
			_gameObject.transform.localRotation = (_originalRotation);
			// For example, a 90 degree turn about Y is about (0, 0.7071, 0, 0.7071); with _mirrorY
			// set it becomes (0, -0.7071, 0, 0.7071), a -90 degree turn about Y. Negating x, y and
			// z together gives the conjugate, which for a unit quaternion is the inverse rotation.
			_gameObject.transform.localRotation = new Quaternion(
				_gameObject.transform.localRotation.x * (_mirrorX == false ? 1 : -1), 
				_gameObject.transform.localRotation.y * (_mirrorY == false ? 1 : -1), 
				_gameObject.transform.localRotation.z * (_mirrorZ == false ? 1 : -1), 
				_gameObject.transform.localRotation.w
			);
		}
	}
}
