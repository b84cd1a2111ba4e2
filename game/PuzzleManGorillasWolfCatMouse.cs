using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Level with two gorillas, each checked alone against the wolf and the cat, then the wolf-cat and
/// cat-mouse pairs.
/// </summary>
public class PuzzleManGorillasWolfCatMouse : Puzzle
{
	public Entity zookeeper;
	public Entity gorilla1;
	public Entity gorilla2;
	public Entity wolf;
	public Entity cat;
	public Entity mouse;
	
	public PuzzleRule ruleGorillaNotWithWolf;
	public PuzzleRule ruleGorillaNotWithCat;
	public PuzzleRule ruleWolfNotWithCat;
	public PuzzleRule ruleCatNotWithMouse;

	public override HintSolution GetHintSolution()
	{
		List<Entity[]> solutions = new List<Entity[]>();
		
		// 1st movement								
		Entity[] entities_1_1 = new Entity[3] {zookeeper, cat, wolf};
		Entity[] entities_1_2 = new Entity[2] {zookeeper, wolf};
		
		// 2nd movement
		Entity[] entities_2_1 = new Entity[3] {zookeeper, wolf, mouse};
		Entity[] entities_2_2 = new Entity[2] {zookeeper, cat};
		
		// 3rd movement
		Entity[] entities_3_1 = new Entity[3] {zookeeper, gorilla1, gorilla2};
		
		// 4th movement
		Entity[] entities_4_1 = new Entity[2] {zookeeper, wolf};

		// 5th movement
		Entity[] entities_5_1 = new Entity[3] {zookeeper, wolf, cat};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_2_1);
		solutions.Add(entities_2_2);
		solutions.Add(entities_3_1);
		solutions.Add(entities_4_1);
		solutions.Add(entities_5_1);
		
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
		Zone zone_destination = (vehicle.shore == farshore) ? foreshore : farshore;
		Zone zookeeperNewZone = (zookeeper.GetZone() != vehicle) ? zookeeper.GetZone() : zone_destination;
		Zone gorilla1NewZone = (gorilla1.GetZone() != vehicle) ? gorilla1.GetZone() : zone_destination;
		Zone gorilla2NewZone = (gorilla2.GetZone() != vehicle) ? gorilla2.GetZone() : zone_destination;
		Zone wolfNewZone = (wolf.GetZone() != vehicle) ? wolf.GetZone() : zone_destination;
		Zone catNewZone = (cat.GetZone() != vehicle) ? cat.GetZone() : zone_destination;
		Zone mouseNewZone = (mouse.GetZone() != vehicle) ? mouse.GetZone() : zone_destination;


		// Check if gorilla1 vs Wolf or gorilla1 vs Cat
		if (zookeeperNewZone != gorilla1NewZone)
		{
			// Check if rule Gori vs Wolf is respected.
			if ( gorilla1NewZone == wolfNewZone )
			{
				// Not respected!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla1;
				entitiesInvolved[1] = wolf;
				
				AnnounceRuleViolation(ruleGorillaNotWithWolf, entitiesInvolved);
				return false;
			}

			// Check if rule Gori vs Cat is respected.
			if (gorilla1NewZone == catNewZone)
			{
				// Not respected!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla1;
				entitiesInvolved[1] = cat;
				
				AnnounceRuleViolation(ruleGorillaNotWithCat, entitiesInvolved);
				return false;
			}
		}
		
		
		// Check if rule Gori2 vs Wolf or Cat is respected.
		if ( zookeeperNewZone != gorilla2NewZone)
		{
			// Check if rule Gori vs Wolf is respected.
			if ( gorilla2NewZone == wolfNewZone )
			{
				// Not respected!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla2;
				entitiesInvolved[1] = wolf;
				
				AnnounceRuleViolation(ruleGorillaNotWithWolf, entitiesInvolved);
				return false;
			}

			// Check if rule Gori vs Cat is respected.
			if (gorilla2NewZone == catNewZone)
			{
				// Not respected!
				Blinkable[] entitiesInvolved = new Blinkable[2];
				
				entitiesInvolved[0] = gorilla2;
				entitiesInvolved[1] = cat;
				
				AnnounceRuleViolation(ruleGorillaNotWithCat, entitiesInvolved);
				return false;
			}
		}

		// Check if rule Wolf vs Cat is respected.
		if ( zookeeperNewZone != wolfNewZone && wolfNewZone == catNewZone)
		{
			// Not respected!
			Blinkable[] entitiesInvolved = new Blinkable[2];
			
			entitiesInvolved[0] = wolf;
			entitiesInvolved[1] = cat;
			
			AnnounceRuleViolation(ruleWolfNotWithCat, entitiesInvolved);
			return false;
		}
		
		// Check if rule Cat vs Mouse is respected.
		if ( zookeeperNewZone != catNewZone && catNewZone == mouseNewZone)
		{
			// Not respected, cat eats mouse!
			Blinkable[] entitiesInvolved = new Blinkable[2];
			
			entitiesInvolved[0] = cat;
			entitiesInvolved[1] = mouse;
			
			AnnounceRuleViolation(ruleCatNotWithMouse, entitiesInvolved);
			return false;
		}

		// Puzzle state is correct.
		return true;
	}
}
