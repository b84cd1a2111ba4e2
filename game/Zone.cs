/*
 * Tracks the entities inside an area, starting from its child entities in Awake. AddOccupant moves
 * an entity here from the zone it reports, so each entity sits in one zone's array at a time.
 */
using UnityEngine;

public class Zone : MonoBehaviour {

	public Entity[] occupants;

	public enum Code {ForeShore, FarShore, Vehicle};

	public Code	code;

	public Entity[] Occupants { get { return occupants; } }

	public virtual void Awake() {	
		occupants = GetComponentsInChildren<Entity>();
	}
	
	public void CheckOccupantPosition(Entity entity) {
		
		AddOccupant(entity);

	} 
	
	/// <summary>
	/// Whether or not the entity was already listed, it is told this is its zone.
	/// </summary>
	public void AddOccupant(Entity entity) {
		
		bool add = true;

		foreach (Entity existingEntity in occupants) {
			if (existingEntity == entity ) {
				add = false;
				break;
			}
		}

		if (add) {
			
			entity.GetZone().RemoveOccupant(entity); // remove it from the zone we're coming from ... otherwise we end up with the entity in two zones at once

			Entity[] newZone = new Entity[occupants.Length+1];
			 
			for (int i = 0;i < occupants.Length;i++) {
				newZone[i] = occupants[i];
			}				
			newZone[occupants.Length] = entity;
			
			occupants =newZone;
				
		}
		entity.SetZone(this, false);
	}

	/// <summary>
	/// Called on the entity's previous zone; an entity not listed leaves the array as is.
	/// </summary>
	void RemoveOccupant(Entity entity) {
		
		for (int i = 0;i < occupants.Length;i++) {
			if (occupants[i] == entity) {
				
				Entity[] newZone = new Entity[ occupants.Length - 1];
				
				int  j = 0;
				for (int k = 0;k < occupants.Length;k++) {
					if (occupants[k] != entity) {
						newZone[j] = occupants[k];
						j++;
					}
				}				
				
				occupants =newZone;
				
				break;	
				
			}			
		}
		
	}
	
} 
