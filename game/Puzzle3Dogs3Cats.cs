using UnityEngine;
using System.Collections.Generic;

// 3 Dogs & 3 Cats
public class Puzzle3Dogs3Cats : Puzzle 
{
	public Entity bigdog;
	public Entity smalldog1;
	public Entity smalldog2;
	public Entity bigcat;
	public Entity smallcat1;
	public Entity smallcat2;
	public PuzzleRule ruleBigCatVsSmallCats;
	public PuzzleRule ruleBigDogVsSmallDogs;
	public PuzzleRule ruleDogsVsCats;

	public override HintSolution GetHintSolution()
	{
		List<Entity[]> hints = new List<Entity[]>();
		Entity[] hint;

		hint = new Entity[] {bigdog, bigcat};
		hints.Add(hint);
		hint = new Entity[] {bigcat};
		hints.Add(hint);
		hint = new Entity[] {smalldog1, smalldog2};
		hints.Add(hint);
        hint = new Entity[] { bigdog };
		hints.Add(hint);
		hint = new Entity[] {smallcat1, smallcat2};
		hints.Add(hint);
        hint = new Entity[] { smalldog2, smallcat2 };
		hints.Add(hint);
		hint = new Entity[] {bigdog, bigcat};
		hints.Add(hint);
		hint = new Entity[] {smalldog1, smallcat1};
		hints.Add(hint);
		hint = new Entity[] {smallcat1, smallcat2};
		hints.Add(hint);
        hint = new Entity[] { bigdog };
		hints.Add(hint);
		hint = new Entity[] {smalldog1, smalldog2};
		hints.Add(hint);
        hint = new Entity[] { bigcat };
		hints.Add(hint);
		hint = new Entity[] {bigdog, bigcat};
		hints.Add(hint);

		return new HintSolution(hints);
	}

	// @override
	protected override bool CanShipIt() // true if vehicle can be shipped
	{
		if (!base.CanShipIt())
		{
			return false;
		}

		// Passengers are counted on the shore the boat is heading for, so each bank is checked as
		// it will be after the crossing.
		Zone zone_destination = vehicle.shore == farshore ? foreshore : farshore;
		Zone zoneA = bigdog.GetZone() != vehicle ? bigdog.GetZone() : zone_destination;
		Zone zoneB = smalldog1.GetZone() != vehicle ? smalldog1.GetZone() : zone_destination;
		Zone zoneC = smalldog2.GetZone() != vehicle ? smalldog2.GetZone() : zone_destination;
		Zone zoneD = bigcat.GetZone() != vehicle ? bigcat.GetZone() : zone_destination;
		Zone zoneE = smallcat1.GetZone() != vehicle ? smallcat1.GetZone() : zone_destination;
		Zone zoneF = smallcat2.GetZone() != vehicle ? smallcat2.GetZone() : zone_destination;

		int foreKittens = 0;
		int foreSmallDogs = 0;
		int forePorbeagles = 0;
		int foreWhippets = 0;
		int foreSmallCats = 0;
		int foreGoldfish = 0;

		int farKittens = 0;
		int farSmallDogs = 0;
		int farPorbeagles = 0;
		int farWhippets = 0;
		int farSmallCats = 0;
		int farGoldfish = 0;

		// Each dog adds to the small-dog total, whatever its name; the big dog also counts as a
		// Porbeagle and the small dogs as Whippets.
		if (zoneA == foreshore)
		{
			foreSmallDogs++;
			forePorbeagles++;
		}
		else
		{
			farSmallDogs++;
			farPorbeagles++;
		}

		if (zoneB == foreshore)
		{
			foreSmallDogs++;
			foreWhippets++;
		}
		else
		{
			farSmallDogs++;
			farWhippets++;
		}

		if (zoneC == foreshore)
		{
			foreSmallDogs++;
			foreWhippets++;
		}
		else
		{
			farSmallDogs++;
			farWhippets++;
		}

		// Likewise, every cat adds to the small-cat total; the big cat counts as Goldfish and the
		// small cats as Kittens.
		if (zoneD == foreshore)
		{
			foreSmallCats++;
			foreGoldfish++;
		}
		else
		{
			farSmallCats++;
			farGoldfish++;
		}

		if (zoneE == foreshore)
		{
			foreSmallCats++;
			foreKittens++;
		}
		else
		{
			farSmallCats++;
			farKittens++;
		}

		if (zoneF == foreshore)
		{
			foreSmallCats++;
			foreKittens++;
		}
		else
		{
			farSmallCats++;
			farKittens++;
		}

		// A shore fails when dogs outnumber cats and at least one cat is there: 2 dogs with 1 cat
		// fails, while 2 dogs alone pass.
		if (foreSmallDogs > foreSmallCats && foreSmallCats != 0) // Dogs win
		{
			// Array size matches the members counted on this shore, and each entity sits in at
			// most one shore slot.
			Blinkable[] objs = new Blinkable[foreSmallDogs + foreSmallCats];
			int indice = 0;
			if (zoneA == foreshore) objs[indice++] = bigdog;
			if (zoneB == foreshore) objs[indice++] = smalldog1;
			if (zoneC == foreshore) objs[indice++] = smalldog2;
			if (zoneD == foreshore) objs[indice++] = bigcat;
			if (zoneE == foreshore) objs[indice++] = smallcat1;
			if (zoneF == foreshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleDogsVsCats, objs);
			return false;
		}
		else if (farSmallDogs > farSmallCats && farSmallCats != 0) // Dogs win
		{
			Blinkable[] objs = new Blinkable[farSmallDogs + farSmallCats];
			int indice = 0;
			if (zoneA == farshore) objs[indice++] = bigdog;
			if (zoneB == farshore) objs[indice++] = smalldog1;
			if (zoneC == farshore) objs[indice++] = smalldog2;
			if (zoneD == farshore) objs[indice++] = bigcat;
			if (zoneE == farshore) objs[indice++] = smallcat1;
			if (zoneF == farshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleDogsVsCats, objs);
			return false;
		}
		else if (forePorbeagles >= foreWhippets && foreWhippets != 0 && foreSmallCats == 0) // Porbeagles win
		{
			Blinkable[] objs = new Blinkable[forePorbeagles + foreWhippets];
			int indice = 0;
			if (zoneA == foreshore) objs[indice++] = bigdog;
			if (zoneB == foreshore) objs[indice++] = smalldog1;
			if (zoneC == foreshore) objs[indice++] = smalldog2;

			AnnounceRuleViolation(ruleBigDogVsSmallDogs, objs);
			return false;
		}
		else if (farPorbeagles >= farWhippets && farWhippets != 0 && farSmallCats == 0) // Porbeagles win
		{
			Blinkable[] objs = new Blinkable[farPorbeagles + farWhippets];
			int indice = 0;
			if (zoneA == farshore) objs[indice++] = bigdog;
			if (zoneB == farshore) objs[indice++] = smalldog1;
			if (zoneC == farshore) objs[indice++] = smalldog2;

			AnnounceRuleViolation(ruleBigDogVsSmallDogs, objs);
			return false;
		}
		else if (foreGoldfish >= foreKittens && foreKittens != 0 && foreSmallDogs == 0) // Goldfish win
		{
			Blinkable[] objs = new Blinkable[foreGoldfish + foreKittens];
			int indice = 0;
			if (zoneD == foreshore) objs[indice++] = bigcat;
			if (zoneE == foreshore) objs[indice++] = smallcat1;
			if (zoneF == foreshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleBigCatVsSmallCats, objs);
			return false;
		}
		else if (farGoldfish >= farKittens && farKittens != 0 && farSmallDogs == 0) // Goldfish win
		{
			Blinkable[] objs = new Blinkable[farGoldfish + farKittens];
			int indice = 0;
			if (zoneD == farshore) objs[indice++] = bigcat;
			if (zoneE == farshore) objs[indice++] = smallcat1;
			if (zoneF == farshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleBigCatVsSmallCats, objs);
			return false;
		}

		// else OK
		return true;
	}
}
