/*
 * Sets up a crossing puzzle with a man, a dog, two cats and three mice, and gives it a fixed hint
 * and a predation check on each crossing. CanShipIt runs the base check, projects every entity to
 * its zone after the vehicle lands on the other shore, and tallies each kind of entity on each
 * side. On each side where the man is absent, it tests the dog against the cats and then the cats
 * against the mice. It announces the first breach with ruleWolfVsCat or ruleCatVsMouse and refuses
 * the crossing.
 */
using UnityEngine;

using System.Collections.Generic;

public class PuzzleManDogCatsMice : Puzzle
{
	public Entity man;
	public Entity dog;
	public Entity cat1;
	public Entity cat2;
	public Entity mouse1;
	public Entity mouse2;
	public Entity mouse3;
	
	/// <summary>
	/// This rule is the one announced for the dog-versus-cat breach, and ruleCatVsMouse covers cats
	/// left with mice.
	/// </summary>
	public PuzzleRule ruleWolfVsCat;
	public PuzzleRule ruleCatVsMouse;

	public override HintSolution GetHintSolution()
	{
		// The groups go into the list in the order of the Add calls below, and that order is what
		// HintSolution receives.
		List<Entity[]> solutions = new List<Entity[]>();

		// 1st movement								
		Entity[] entities_1_1 = new Entity[3] {man, cat1, cat2};
		Entity[] entities_1_2 = new Entity[1] {man};
		
		// 2nd movement
		Entity[] entities_2_1 = new Entity[3] {man, mouse1, mouse2};
		
		// 3rd & 5th movements
		Entity[] entities_3_1 = new Entity[2] {man, cat1};
		
		// 4th movement
		Entity[] entities_4_1 = new Entity[3] {man, cat1, mouse3};
		
		// 6th movement
		Entity[] entities_5_1 = new Entity[1] {man};
		
		// 7th movement
		Entity[] entities_6_1 = new Entity[2] {man, dog};
		
		solutions.Add(entities_1_1);
		solutions.Add(entities_1_2);
		solutions.Add(entities_2_1);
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
		Zone man_newZone = (man.GetZone() != vehicle) ? man.GetZone() : zone_destination;
		Zone dog_newZone = (dog.GetZone() != vehicle) ? dog.GetZone() : zone_destination;
		Zone cat1_newZone = (cat1.GetZone() != vehicle) ? cat1.GetZone() : zone_destination;
		Zone cat2_newZone = (cat2.GetZone() != vehicle) ? cat2.GetZone() : zone_destination;
		Zone mouse1_newZone = (mouse1.GetZone() != vehicle) ? mouse1.GetZone() : zone_destination;
		Zone mouse2_newZone = (mouse2.GetZone() != vehicle) ? mouse2.GetZone() : zone_destination;
		Zone mouse3_newZone = (mouse3.GetZone() != vehicle) ? mouse3.GetZone() : zone_destination;
		
		// West means a new zone of foreshore, and East collects every other zone.
		int countManWest = 0;
		int countManEast = 0;
		int countDogWest = 0;
		int countDogEast = 0;
		int countCatWest = 0;
		int countCatEast = 0;
		int countMouseWest = 0;
		int countMouseEast = 0;
		
		// foreshore Check
		if (man_newZone == foreshore)
			countManWest++;
		else
			countManEast++;
		
		if (dog_newZone == foreshore)
			countDogWest++;
		else
			countDogEast++;

		if (cat1_newZone == foreshore)
			countCatWest++;
		else
			countCatEast++;

		if (cat2_newZone == foreshore)
			countCatWest++;
		else
			countCatEast++;

		if (mouse1_newZone == foreshore)
			countMouseWest++;
		else
			countMouseEast++;

		if (mouse2_newZone == foreshore)
			countMouseWest++;
		else
			countMouseEast++;

		if (mouse3_newZone == foreshore)
			countMouseWest++;
		else
			countMouseEast++;

		
		// Wolf check fores
		if (countManWest == 0 && countDogWest >= countCatWest && countCatWest != 0)
		{
			// With one dog, countDogWest is 0 or 1, so "dog >= cats with at least one cat" holds
			// only when exactly one cat is there; the dog with both cats passes. That is why the
			// cat slot takes cat1 if it is on foreshore and cat2 otherwise.
			Blinkable[] entities_eating = new Blinkable[2];
			entities_eating[0] = dog;
			
			if (cat1_newZone == foreshore)
				entities_eating[1] = cat1;
			else
				entities_eating[1] = cat2;
			
			AnnounceRuleViolation(ruleWolfVsCat, entities_eating);
			return false;				
		}	
			
		// wolf check far
		if (countManEast == 0 && countDogEast >= countCatEast && countCatEast != 0)
		{
			// This mirrors the foreshore check and runs only if foreshore passed, so at most one
			// dog breach is announced.
			Blinkable[] entities_eating = new Blinkable[2];
			entities_eating[0] = dog;
			
			if (cat1_newZone == farshore)
				entities_eating[1] = cat1;
			else
				entities_eating[1] = cat2;
			
			AnnounceRuleViolation(ruleWolfVsCat, entities_eating);
			return false;				
		}
		

		// Cat vs Mouse check
		if (countManWest==0 && countCatWest >= countMouseWest && countMouseWest != 0)
		{
			// Only the man protects here; the dog's presence changes nothing. Cats at least equal
			// to mice fails: 2 cats and 2 mice fails, and 1 cat and 2 mice passes. Cats take the
			// first slots in the array, followed by mice.
			Blinkable[] entities_eating = new Blinkable[countCatWest + countMouseWest];
			int i_count = 0;

			if (cat1_newZone == foreshore)
				entities_eating[i_count++] = cat1;

			if (cat2_newZone == foreshore)
				entities_eating[i_count++] = cat2;
			
			if (mouse1_newZone == foreshore)
				entities_eating[i_count++] = mouse1;
			
			if (mouse2_newZone == foreshore)
				entities_eating[i_count++] = mouse2;
			
			if (mouse3_newZone == foreshore)
				entities_eating[i_count++] = mouse3;
			
			AnnounceRuleViolation(ruleCatVsMouse, entities_eating);
			return false;				
		}
		
		// Cat vs Mouse check, far
		if (countManEast==0 && countCatEast >= countMouseEast && countMouseEast != 0)
		{
			// The far-side cat check comes last. Slots are filled only for entities whose zone
			// equals farshore.
			Blinkable[] entities_eating = new Blinkable[countCatEast + countMouseEast];
			int i_count = 0;

			if (cat1_newZone == farshore)
				entities_eating[i_count++] = cat1;
			
			if (cat2_newZone == farshore)
				entities_eating[i_count++] = cat2;
			
			if (mouse1_newZone == farshore)
				entities_eating[i_count++] = mouse1;
			
			if (mouse2_newZone == farshore)
				entities_eating[i_count++] = mouse2;
			
			if (mouse3_newZone == farshore)
				entities_eating[i_count++] = mouse3;
			
			AnnounceRuleViolation(ruleCatVsMouse, entities_eating);
			return false;				
		}
		
		// Puzzle state OK!
		return true;
	}
}
