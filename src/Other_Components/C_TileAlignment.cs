/*
 * Moves an object one tile at a time on the current tk2d tile map and keeps it snapped to tile
 * centres. StartMove checks the target tile; Update then lerps from curPos to nextPos and, once
 * the step is done, snaps the object again with CenterGrid. Direction codes 1, 3, 5 and 7 step
 * y+1, x+1, y-1 and x-1. For the object named 2_Player, each step also turns a 2_Pony follower,
 * walks it into the tile just left and snaps it there when the player arrives. Other components on
 * the object learn of each step through SendMessage.
 */
using UnityEngine;

public class C_TileAlignment : MonoBehaviour {

	/// <summary>
	/// Offsets added to the position GetTilePosition returns; the y offset is 0.02, not half the
	/// tile height.
	/// </summary>
	private const float tileWidth = 0.16f;
	private const float tileHeight = 0.16f;
	private const float tileMidX = 0.08f;
	private const float tileMidY = 0.02f;

	private tk2dTileMap map;

	private float baseZ = -3.0f;

	/// <summary>
	/// Set through PreventSnap; when it is true, CenterGrid raises z by 0.1.
	/// </summary>
	private bool startPony = false;

	public Vector3 curTilePos;
	public Vector3 nextTilePos;
	public Vector3 previewTilePos;
	public Vector3 followTilePos;
	public Vector3 curPos;
	public Vector3 nextPos;
	public Vector3 previewPos;
	public Vector3 followPos;

	public int curTileX;
	public int curTileY;
	public int nextTileX;
	public int nextTileY;

	public bool moving = false;
	public bool centered = false;

	/// <summary>
	/// Facing code, one of 1, 3, 5 or 7; the starting value is 5.
	/// </summary>
	public int direction = 5;
	public float speed = 1.0f;

	/// <summary>
	/// Filled in by CheckProbe; when probeOcc is set, CanMove refuses every move.
	/// </summary>
	public bool probeOcc = false;
	public string probeName = " ";
	public string probeTag = " ";

	/// <summary>
	/// Move state: journey is the fraction of the step done, distCovered divided by journeyLength.
	/// </summary>
	public float moveStartTime;
	public float journeyLength;
	public float distCovered;
	public float journey;

	// Use this for initialization
	void Start() {
		FindMap();

		probeOcc = false;
		probeName = " ";
		probeTag = " ";

		CenterGrid();

		SendMessage("AlignZ");
	}
	
	// Update is called once per frame
	void Update() {
		// Looked up every frame, so the object picks up a map that has been swapped under the same
		// name pattern.
		FindMap();

		if (moving) {
			Move();
			EndMove();
		}

		// Runs on the frame a step ends, right after EndMove clears moving.
		if (!moving && !centered) {
			CenterGrid();
		}

		SendMessage("AlignZ");
	}

	void FindMap() {
		// Needs an object named '<tileMapName> (Parent)(Clone)' with an '(Earth)' child that holds
		// the tile map.
		map = GameObject.Find(Globals.tileMapName + " (Parent)(Clone)").transform.FindChild(Globals.tileMapName + " (Earth)").GetComponent<tk2dTileMap>();
	}



	void CenterGrid() {
		int newTileX, newTileY;

		map.GetTileAtPosition(transform.position, out newTileX, out newTileY);

		// Snaps to the tile under the current position, then shifts by the offsets; for example, a
		// tile at (0.32, 0.48) puts the object at (0.40, 0.50).
		transform.position = map.GetTilePosition(newTileX, newTileY);

		if (startPony) {
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f);
		}

		transform.position = new Vector3(
			transform.position.x + tileMidX,
			transform.position.y + tileMidY,
			transform.position.z);

		curTilePos = map.GetTilePosition(newTileX, newTileY);
		curPos = transform.position;
		curTileX = newTileX;
		curTileY = newTileY;
		centered = true;

		// Also places the probe on the tile ahead.
		FindPreviewPos(direction);
	}

	void SetObjSpeed(float s) {
		speed = s;
	}

	void SetObjDirection(int d) {
		direction = d;
	}

	void StartMove() {
		// The object named 2_Pony moves even when the target tile is occupied.
		if (CanMove(direction) || name.Equals("2_Pony")) {
			moving = true;
			centered = false;
		
			SendMessage("CenterStep");

			SetNextTile(direction);
		
			moveStartTime = Time.time;
			// With speed 1 and a 0.16 step, journeyLength is 0.16, so the step takes 0.16 s.
			journeyLength = Vector3.Distance(curPos, nextPos);

			FindFollowPos(direction);
		
		} else {
			moving = false;
			SendMessage("EndMoveThis");
		}
	}

	void EndMove() {
		// A journey of 1 or more ends the step; from the halfway point until then, CenterStep is
		// sent again on every frame.
		if (journey >= 1) {
			moving = false;
			SendMessage("EndMoveThis");

			PonyEndWalk();

		} else if (journey >= 0.5f) {
			SendMessage("CenterStep");
		}
	}

	void Move() {
		// Vector3.Lerp clamps journey to 1, so overshooting on the last frame lands exactly on
		// nextPos.
		distCovered = (Time.time - moveStartTime) * speed;
		journey = distCovered / journeyLength;
		transform.position = Vector3.Lerp(curPos, nextPos, journey);
	}

	public Vector3 GetMidTilePos() {
		Vector3 tilePos = new Vector3(
			curPos.x,
			curPos.y + tileMidX,
			transform.position.z);

		return tilePos;
	}

	void SetNextTile(int d) {

		if (d == 1) {
			// Any other direction code leaves nextTilePos at its previous value.
			nextTilePos = map.GetTilePosition(curTileX, curTileY + 1);

		} else if (d == 3) {
			nextTilePos = map.GetTilePosition(curTileX + 1, curTileY);
		
		} else if (d == 5) {
			nextTilePos = map.GetTilePosition(curTileX, curTileY - 1);
		
		} else if (d == 7) {
			nextTilePos = map.GetTilePosition(curTileX - 1, curTileY);
		}
		
		nextPos = nextTilePos;

		// StepUpdate is sent while nextPos is still the tile position without the offsets and
		// before its z is set.
		SendMessage("StepUpdate");

		nextPos = new Vector3(
			nextPos.x + tileMidX,
			nextPos.y + tileMidY,
			transform.position.z);
	}

	void FindPreviewPos(int d) {
		if (d == 1) {
			previewTilePos = map.GetTilePosition(curTileX, curTileY + 1);
		} else if (d == 3) {
			previewTilePos = map.GetTilePosition(curTileX + 1, curTileY);
		} else if (d == 5) {
			previewTilePos = map.GetTilePosition(curTileX, curTileY - 1);
		} else if (d == 7) {
			previewTilePos = map.GetTilePosition(curTileX - 1, curTileY);
		}

		previewPos = previewTilePos;
		previewPos = new Vector3(
			previewPos.x + tileMidX,
			previewPos.y + tileMidX,
			transform.position.z);


		// The child named Probe, if present, is moved onto the tile ahead.
		if (transform.FindChild("Probe")) {
			transform.FindChild("Probe").position = previewPos;
		}
	}

	void FindFollowPos(int d) {
		if (d == 1) {
			// Every direction picks the current tile, which at this point is still the tile being
			// left, so followPos is that tile's centre.
			followTilePos = map.GetTilePosition(curTileX, curTileY);
		} else if (d == 3) {
			followTilePos = map.GetTilePosition(curTileX, curTileY);
		} else if (d == 5) {
			followTilePos = map.GetTilePosition(curTileX, curTileY);
		} else if (d == 7) {
			followTilePos = map.GetTilePosition(curTileX, curTileY);
		}

		followPos = followTilePos;
		followPos = new Vector3(
			followPos.x + tileMidX,
			followPos.y + tileMidY,
			transform.position.z);

		SetFollowers();
	}


	bool CanMove(int d) {
		// A blocked probe refuses any direction; otherwise only the neighbour in direction d is
		// checked in Globals, and an unknown code is allowed.
		if (probeOcc) {
			return false;
		}
			
		if (d == 1 && Globals.IsTileOccupied(curTileX, curTileY + 1)) {
			return false;
		}
		if (d == 3 && Globals.IsTileOccupied(curTileX + 1, curTileY)) {
			return false;
		}
		if (d == 5 && Globals.IsTileOccupied(curTileX, curTileY - 1)) {
			return false;
		}
		if (d == 7 && Globals.IsTileOccupied(curTileX - 1, curTileY)) {
			return false;
		}
		
		return true;
	}

	void CheckProbe(bool o, string n, string t) {
		CheckProbeOccupied(o);
		CheckProbeName(n);
		CheckProbeTag(t);
	}

	void CheckProbeOccupied(bool o) {
		probeOcc = o;
	}

	void CheckProbeName(string n) {
		probeName = n;
	}

	void CheckProbeTag(string t) {
		probeTag = t;
	}

	void SetFollowers() {
		PonyTurn();
		PonyWalk();
	}

	void PreventSnap(bool t) {
		startPony = t;
	}


	void PonyTurn() {
		if (name.Equals("2_Player")
		    && GameObject.Find("2_Pony")) {

			C_TileAlignment ponyAlign = GameObject.Find("2_Pony").GetComponent<C_TileAlignment>();

			// Turns the pony toward the player's tile, and an x difference wins over a y
			// difference; for example, a player at (5,3) and a pony at (4,2) gives 3. If both are
			// on the same tile, the pony takes the player's direction.
			int ponyDirection = direction;
			GameObject tempPony = GameObject.Find("2_Pony");

			if (curTileX > ponyAlign.curTileX) {
				ponyDirection = 3;
			} else if (curTileX < ponyAlign.curTileX) {
				ponyDirection = 7;
			} else if (curTileY > ponyAlign.curTileY) {
				ponyDirection = 1;
			} else if (curTileY < ponyAlign.curTileY) {
				ponyDirection = 5;
			}

			tempPony.SendMessage("SetDirection", ponyDirection);
		}
	}

	void PonyWalk() {
		if (name.Equals("2_Player")
		    && GameObject.Find("2_Pony")) {
		
			GameObject ponyObj = GameObject.Find("2_Pony");

			// The pony's target is the tile the player is leaving.
			ponyObj.SendMessage("SetTarget", followPos);
			ponyObj.SendMessage("MoveThis");
		}
	}

	void PonyEndWalk() {
		if (name.Equals("2_Player")
		    && GameObject.Find("2_Pony")) {

			GameObject ponyObj = GameObject.Find("2_Pony");
			C_TileAlignment ponyAlign = ponyObj.GetComponent<C_TileAlignment> ();

			// Runs before the player's own CenterGrid, so curTileX and curTileY still name the
			// tile just left, which matches followPos; the pony then snaps again from that
			// position.
			ponyObj.transform.position = followPos;
			ponyAlign.curTileX = curTileX;
			ponyAlign.curTileY = curTileY;
			ponyObj.SendMessage("CenterGrid");

		}

	}
}
