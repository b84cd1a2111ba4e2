using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Level with a zookeeper plus gorilla, boy, cat and mouse, each pairing rule lifted by a guard
/// being present.
/// </summary>
public class PuzzleManGorillaBoyCatMouse : Puzzle
{
	public Entity zookeeper;
	public Entity gorilla;
	public Entity boy;
	public Entity cat;
	public Entity mouse;
	
	public PuzzleRule ruleGorillaNotWithBoy;
	public PuzzleRule ruleGorillaNotWithCat;
	public PuzzleRule ruleCatNotWithMouse;

	public override HintSolution GetHintSolution()
	{
		List<Entity[]> solutions = new List<Entity[]>();
		
		// 1st movement								
		Entity[] entities_1_1 = new Entity[2] {zookeeper, gorilla};
		Entity[] entities_1_2 = new Entity[1] {zookeeper};
		
		// 2nd movement
		Entity[] entities_2_1 = new Entity[2] {zookeeper, mouse};
		Entity[] entities_2_2 = new Entity[1] {zookeeper};
		
		// 3rd movement
		Entity[] entities_3_1 = new Entity[2] {zookeeper, boy};
		
		// 4th movement
		Entity[] entities_4_1 = new Entity[2] {zookeeper, gorilla};
		
		// 5th movement
		Entity[] entities_5_1 = new Entity[2] {zookeeper, cat};
		
		// 6th movement
		Entity[] entities_6_1 = new Entity[1] {zookeeper};
		
		// 7th movement
		Entity[] entities_7_1 = new Entity[2] {zookeeper, gorilla};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_2_1);
		solutions.Add(entities_2_2);
		solutions.Add(entities_3_1);
		solutions.Add(entities_4_1);
		solutions.Add(entities_5_1);
		solutions.Add(entities_6_1);
		solutions.Add(entities_7_1);
		
		return new HintSolution(solutions);
	}
	
	// Override CanShipIt from Puzzle
	protected override bool CanShipIt()
	{
		// Check responsibilities from parent's CanShipIt first
		if (!base.CanShipIt())
		{
			return false;
		}
		
		// Get zones
		Zone zone_destination = ( vehicle.shore == farshore ) ? foreshore : farshore;
		Zone zookeeperNewZone = (zookeeper.GetZone() != vehicle) ? zookeeper.GetZone() : zone_destination;
		Zone gorillaNewZone = (gorilla.GetZone() != vehicle) ? gorilla.GetZone() : zone_destination;
		Zone boyNewZone = (boy.GetZone() != vehicle) ? boy.GetZone() : zone_destination;
		Zone catNewZone = (cat.GetZone() != vehicle) ? cat.GetZone() : zone_destination;
		Zone mouseNewZone = (mouse.GetZone() != vehicle) ? mouse.GetZone() : zone_destination;
		
		// Check if rule Gori vs Cat is respected.
		if ( zookeeperNewZone != gorillaNewZone)
		{
			if (gorillaNewZone == catNewZone)
			{
				// Not respected, gorilla is left with the cat!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla;
				entitiesInvolved[1] = cat;
				
				AnnounceRuleViolation(ruleGorillaNotWithCat, entitiesInvolved);
				return false;
			}
		
			// Check if rule Gori vs Boy
			if ( gorillaNewZone == boyNewZone )
			{
				// Not respected, Gori scares Boy!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla;
				entitiesInvolved[1] = boy;
				
				AnnounceRuleViolation(ruleGorillaNotWithBoy, entitiesInvolved);
				return false;
			}
		}
		
		// Check if rule Cat vs Mouse is respected.
		if ( catNewZone != boyNewZone && catNewZone != zookeeperNewZone)
		{
			if (catNewZone == mouseNewZone)
			{
				// Not respected, cat ate mouse!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = cat;
				entitiesInvolved[1] = mouse;
				
				AnnounceRuleViolation(ruleCatNotWithMouse, entitiesInvolved);
				return false;
			}
		}
		

		// Puzzle state is OK.
		return true;
	}	
}
