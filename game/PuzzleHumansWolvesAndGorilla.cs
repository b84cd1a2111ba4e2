/*
 * Sets up a river-crossing puzzle with three humans, two wolves and a gorilla, and gives it a
 * fixed hint and a check on each crossing. GetHintSolution places entity groups in a set order and
 * wraps them in a HintSolution. CanShipIt first runs the base check. It then works out where every
 * entity will stand once the vehicle reaches the other shore and counts humans and animals on each
 * side. If animals outnumber humans on a side that has at least one human, it announces
 * ruleAnimalsVsHuman with everyone on that side and refuses the crossing.
 */
using UnityEngine;

using System.Collections.Generic;

public class PuzzleHumansWolvesAndGorilla : Puzzle
{
	public Entity human1;
	public Entity human2;
	public Entity human3;
	public Entity wolf1;
	public Entity wolf2;
	public Entity gorilla;
	
	/// <summary>
	/// Passed to AnnounceRuleViolation when either side fails the headcount test in CanShipIt.
	/// </summary>
	public PuzzleRule ruleAnimalsVsHuman;
	
	public override HintSolution GetHintSolution()
	{
		// Each array is one group of entities, and the groups go into the list in the order of the
		// Add calls below. That list order is what HintSolution receives, so reordering the calls
		// changes the hint.
		List<Entity[]> solutions = new List<Entity[]>();
		
		// 1st movement								
		Entity[] entities_1_1 = new Entity[2] {gorilla, wolf2};
		Entity[] entities_1_2 = new Entity[1] {gorilla};
		Entity[] entities_1_3 = new Entity[2] {gorilla, wolf1};
		Entity[] entities_1_4 = new Entity[1] {gorilla};
		
		// 2nd & 3rd & 4th & 5th movements
		Entity[] entities_2_1 = new Entity[2] {human3, human2};
		Entity[] entities_2_2 = new Entity[2] {human3, wolf1};
		Entity[] entities_2_3 = new Entity[2] {human3, gorilla};
		Entity[] entities_2_4 = new Entity[2] {human3, wolf2};
		Entity[] entities_2_5 = new Entity[2] {human3, human1};
		
		// 6th movement
		Entity[] entities_3_1 = new Entity[1] {gorilla};
		
		// 7th movement
		Entity[] entities_4_1 = new Entity[2] {gorilla, wolf2};
		
		// 8th movement
		Entity[] entities_5_1 = new Entity[1] {gorilla};
		
		// 9th movement
		Entity[] entities_6_1 = new Entity[2] {gorilla, wolf1};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_1_3);
		solutions.Add(entities_1_4);
		solutions.Add(entities_2_1);
		solutions.Add(entities_2_2);
		solutions.Add(entities_2_3);
		solutions.Add(entities_2_4);
		solutions.Add(entities_2_5);
		solutions.Add(entities_3_1);
		solutions.Add(entities_4_1);
		solutions.Add(entities_5_1);
		solutions.Add(entities_6_1);
		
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
		// An entity on the vehicle is counted on the destination, and one left ashore keeps its
		// current zone, so every count below describes the state after the crossing.
		Zone human1NewZone = (human1.GetZone() != vehicle) ? human1.GetZone() : zone_destination;
		Zone human2NewZone = (human2.GetZone() != vehicle) ? human2.GetZone() : zone_destination;
		Zone human3NewZone = (human3.GetZone() != vehicle) ? human3.GetZone() : zone_destination;
		Zone wolf1NewZone = (wolf1.GetZone() != vehicle) ? wolf1.GetZone() : zone_destination;
		Zone wolf2NewZone = (wolf2.GetZone() != vehicle) ? wolf2.GetZone() : zone_destination;
		Zone gorillaNewZone = (gorilla.GetZone() != vehicle) ? gorilla.GetZone() : zone_destination;
		
		
		// West counts entities whose new zone is foreshore, while East counts every other zone,
		// not only farshore.
		int countHumansWest = 0;
		int countAnimalsWest =0;
		int countHumansEast = 0;		
		int countAnimalsEast = 0;
		
		// foreshore Check
		if (human1NewZone == foreshore)
			countHumansWest++;
		else
			countHumansEast++;
		
		if (human2NewZone == foreshore)
			countHumansWest++;
		else
			countHumansEast++;
		
		if (human3NewZone == foreshore)
			countHumansWest++;
		else
			countHumansEast++;
		
		if (wolf1NewZone == foreshore)
			countAnimalsWest++;
		else
			countAnimalsEast++;
		
		if (wolf2NewZone == foreshore)
			countAnimalsWest++;
		else
			countAnimalsEast++;
		
		if (gorillaNewZone == foreshore)
			countAnimalsWest++;
		else
			countAnimalsEast++;
		
		
		// Check to make sure there are not more people to be eaten by animals.
		if (countAnimalsWest > countHumansWest && countHumansWest != 0)
		{
			// A breach needs humans who are present and outnumbered. For example, 2 animals with 1
			// human fails, 2 animals with 0 humans passes, and 2 with 2 passes. The array holds
			// everyone on foreshore, humans first and then animals, so its size equals the two
			// counts added together.
			Blinkable[] entities_eating = new Blinkable[countAnimalsWest + countHumansWest];
			int i_count = 0;
			if (human1NewZone == foreshore)
				entities_eating[i_count++] = human1;
			
			if (human2NewZone == foreshore)
				entities_eating[i_count++] = human2;
			
			if (human3NewZone == foreshore)
				entities_eating[i_count++] = human3;
			
			if (wolf1NewZone == foreshore)
				entities_eating[i_count++] = wolf1;
			
			if (wolf2NewZone == foreshore)
				entities_eating[i_count++] = wolf2;
			
			if (gorillaNewZone == foreshore)
				entities_eating[i_count++] = gorilla;
			
			// Foreshore is tested before farshore, so only the first failing side is announced and
			// the far side is not examined.
			AnnounceRuleViolation(ruleAnimalsVsHuman, entities_eating);
			return false;				
		}
		
		// Same for the far shore.
		
		if (countAnimalsEast > countHumansEast && countHumansEast != 0)
		{
			// This repeats the headcount test for the far side, but here an entity fills a slot
			// only when its zone equals farshore.
			Blinkable[] entities_eating = new Blinkable[countAnimalsEast + countHumansEast];
			int i_count = 0;
			
			if (human1NewZone == farshore)
				entities_eating[i_count++] = human1;
			
			if (human2NewZone == farshore)
				entities_eating[i_count++] = human2;
			
			if (human3NewZone == farshore)
				entities_eating[i_count++] = human3;
			
			if (wolf1NewZone == farshore)
				entities_eating[i_count++] = wolf1;
			
			if (wolf2NewZone == farshore)
				entities_eating[i_count++] = wolf2;
			
			if (gorillaNewZone == farshore)
				entities_eating[i_count++] = gorilla;
			
			AnnounceRuleViolation(ruleAnimalsVsHuman, entities_eating);
			return false;				
		}
		
		// Puzzle state is OK.
		return true;
	}
}
