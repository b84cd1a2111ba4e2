/*
 * Moves a puzzle's vehicle, itself a Zone holding entities, between a fore shore and a far shore
 * position. Transfer flips the target shore and sets a speed from the occupants, and Update then
 * eases the vehicle there each frame, with particles running on the way. Taps and drags on the
 * attached button lead to the puzzle's ShipIt. While a drag is in progress the pointer moves the
 * vehicle and Update stands aside.
 */
using UnityEngine;

public class Vehicle : Zone, Blinkable {

	#region Vector3 Fields

	public Vector3[]	seatPositions;
	public Zone			shore; 
	public Vector3 		foreshorePos;
	public Vector3 		farshorePos;
	
	
	/// <summary>
	/// Units per second when the largest occupant transfer factor is 1; Transfer divides it by that
	/// factor.
	/// </summary>
	const float VehicleSpeed = 500f;
	
	Vector3				v3 = new Vector3(0,0,0);

	#endregion

	#region Color Fields

	Color				blinkColor = Color.red;

	#endregion
	
	#region Transform Fields

	protected Transform tr;

	#endregion

	#region Puzzle Fields

	protected Puzzle	puzzle;

	#endregion

	#region UIButton Fields

	protected UIButton	btn;

	#endregion

	#region ParticleSystem Fields

	protected ParticleSystem[] particleSystems;

	#endregion
	
	#region Vector2 Fields

	Vector2				dragOrigin;
	
	#endregion
	
	#region bool Fields

	bool				isDragging;
	
	#endregion
	
	#region float Fields

	float				transferSpeed = VehicleSpeed;
	float				foreShoreX;
	float				farShoreX;
	
	#endregion
	
	#region bool Properties
	public bool isTransferring { get; private set; }
	#endregion

	#region Blinkable Interface Methods
	public void BlinkOn() {
		btn.SetColor(blinkColor);
	}

	public void BlinkOff() {
		
		btn.SetColor(Color.white);
	}
	#endregion

	#region MonoBehaviour Methods
	public override void Awake() {
		
		base.Awake();
		
		tr = transform;

		// Both targets take the current depth, so moving toward them never changes z.
		foreshorePos.z = tr.localPosition.z; 
		farshorePos.z = tr.localPosition.z; 
		
		tr.localPosition = foreshorePos;
		
		// The Puzzle must sit on the direct parent; without it the component disables itself
		// before finding particles or the button.
		if (tr.parent != null) {
			puzzle = tr.parent.GetComponent<Puzzle>();
		}
		
		if (puzzle == null) {
  			Debug.LogError("No Puzzle was found in grandparent.  Vehicle component is disabling itself.");
			enabled = false;
			return;
		}

		particleSystems = GetComponentsInChildren<ParticleSystem>();
		
		
		btn = GetComponent<UIButton>();
		if (btn) {
			btn.SetInputDelegate(VehicleButtonDelegate);
		}

		// Both thresholds are the screen's middle, so a release in the left half counts toward the
		// fore shore and one in the right half toward the far shore.
		farShoreX = Screen.width/2f;
		foreShoreX =  Screen.width/2f;
		
		
	}
	
	public void Restart() {
		shore = puzzle.foreshore;
		tr.localPosition = foreshorePos;
		isDragging = false;
		isTransferring = false;
	}
	
	public void Transfer() {
		
		isDragging = false;
		isTransferring = true;
		
		// A shore that is neither puzzle shore, such as null before Restart, stays unchanged.
		if (shore == puzzle.foreshore) shore = puzzle.farshore;
		else if (shore == puzzle.farshore) shore = puzzle.foreshore;
		
		for (int i = 0;i < occupants.Length;i++) {
			occupants[i].LookAtShore(shore);
		}	
		
		// The largest factor sets the pace, e.g. factors 1 and 2.5 give 500 / 2.5 = 200 units per
		// second.
		transferSpeed = VehicleSpeed / GetTransferFactor();
		
	}
	
	/// <summary>
	/// Largest travelDuration among occupants; an empty vehicle gives 0.
	/// </summary>
	public int GetSlowestOccupantTime() {
		
		int i = 0;
		for (int count = 0;count < occupants.Length;count++) {
			if (occupants[count].travelDuration > i) {
				i = occupants[count].travelDuration;
			}
		}

		return i;
	}
	
	float GetTransferFactor() {
		
		float i = 0; // this governs how we move the vehicle when transferring
		for (int count = 0;count < occupants.Length;count++) {
			if (occupants[count].transferFactor > i) {
				i = occupants[count].transferFactor;
			}
		}

		return i;
	}
	
	/// <summary>
	/// Lowest seat no occupant claims, e.g. three seats with occupants in 0 and 2 give 1; a full
	/// vehicle gives -1.
	/// </summary>
	public int GetVacantSeatNumber() {
		for (int i = 0;i < seatPositions.Length;i++) {
			bool vacant = true;
			for (int j = 0;j < occupants.Length;j++) {
				if (occupants[j].GetVehicleSeatNumber() == i) {
					vacant = false;
					break;
				}
			}
			if (vacant) return i;
		}
		return -1;
	}
	
	public Vector3 GetSeatPosition(int seatNumber) {
		// Out-of-range numbers are clamped, so -1 maps to seat 0.
		return seatPositions[Mathf.Clamp(seatNumber,0,seatPositions.Length - 1)];
	}
	
	public void Update() {
			
		// While dragging, the pointer places the vehicle and Update must not pull it back.
		if (isDragging) return;
		if (shore == null) return;
		
		if (shore == puzzle.foreshore) {
			

			tr.localPosition  = Vector3.MoveTowards(tr.localPosition,foreshorePos,transferSpeed * Time.deltaTime);

		
			// The fore shore is taken to lie at lower x; within 10 units isTransferring clears
			// although MoveTowards still closes the gap.
			if (tr.localPosition.x - foreshorePos.x > 10) {
				EmitParticles();
			} else {
				StopParticles();
		 		isTransferring = false;
			}	
		} else if (shore == puzzle.farshore) {
			

			tr.localPosition  = Vector3.MoveTowards(tr.localPosition,farshorePos,transferSpeed * Time.deltaTime);
			
			if (tr.localPosition.x - farshorePos.x < -10) {
				EmitParticles();
			} else {
				StopParticles();
		 		isTransferring = false;
			}	
	
		} 
	}
	#endregion
		
	#region Control Methods
	public void VehicleButtonDelegate(ref POINTER_INFO ptr) {	
	
		if (puzzle.Mode!=Puzzle.PlayMode.Play) return;
		
		if (ptr.evt== POINTER_INFO.INPUT_EVENT.TAP) {			
			isDragging = false;
			puzzle.SetDidUseTapControls(true);
			puzzle.ShipIt();
			
		} else if (ptr.evt== POINTER_INFO.INPUT_EVENT.DRAG) {			
			
			v3 = Camera.main.ScreenToWorldPoint(ptr.devicePos);
			
			if (!isDragging) {
				isDragging = true;
				// The offset is captured on the first drag event so the vehicle keeps its grip
				// point instead of jumping under the pointer.
				dragOrigin.x = tr.position.x - v3.x;
				
			}

			// Shore positions are local to the parent, so they are converted to world x before
			// clamping.
			v3.x = Mathf.Clamp(v3.x + dragOrigin.x, tr.parent.TransformPoint(foreshorePos).x, tr.parent.TransformPoint(farshorePos).x);				
			
			
			v3.y = tr.position.y;
			v3.z = tr.position.z;
			tr.position = v3;
			
			if (ptr.inputDelta.x <= -1) {
				for (int i = 0;i < occupants.Length;i++) {
					occupants[i].LookAtShore(Zone.Code.ForeShore);
				}
				EmitParticles();
			} 
			if (ptr.inputDelta.x >= 1) {
				for (int i = 0;i < occupants.Length;i++) {
					occupants[i].LookAtShore(Zone.Code.FarShore);
				}
				EmitParticles();
			} 
			
		} else if ((ptr.evt== POINTER_INFO.INPUT_EVENT.RELEASE)||(ptr.evt== POINTER_INFO.INPUT_EVENT.RELEASE_OFF)) {
			// Ships only on a release in the half away from the current shore; otherwise Update
			// draws the vehicle back.
			if (isDragging) {
				isDragging = false;
				if ((ptr.devicePos.x <= foreShoreX && shore != puzzle.foreshore)||(ptr.devicePos.x >= farShoreX && shore != puzzle.farshore)) { 
					puzzle.SetDidUseDragControls(true);
					puzzle.ShipIt(); 
				}
			}
		}
	
		
	}
	
	#endregion

	#region Particle Control Methods

	void EmitParticles() {
		
		foreach (ParticleSystem p in particleSystems) {
			
			// Checking isPlaying keeps per-frame calls from restarting running systems.
			if (!p.isPlaying) {
				
				p.loop = true;
				p.Play();
				
			}
		}
		
	}

	void StopParticles() {
		
		foreach (ParticleSystem p in particleSystems) {
			
			if (p.isPlaying) {
				
				p.loop = false;
				p.Stop();
				
			}
		}
	}
	#endregion
	
}
