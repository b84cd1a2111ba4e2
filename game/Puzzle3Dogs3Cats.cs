/*
 * Defines the three dogs and three cats crossing. It supplies a fixed 13-step hint solution and a
 * shipping check. The check predicts where each animal stands once the trip ends and rejects the
 * trip if any bank breaks a rule. Riders are counted on the destination bank, and everyone else in
 * their current zone. The first broken rule, in a fixed order, decides the message and which
 * animals on that bank blink.
 */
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

	/// <summary>
	/// Each array lists who rides one crossing, in alternating directions from the starting bank.
	/// Hint playback keeps riders shared with the next step on board.
	/// </summary>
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
		// The operator and empty checks run first; their failures have already been announced.
		if (!base.CanShipIt())
		{
			return false;
		}

		// The trip goes to whichever shore the vehicle is not at.
		Zone zone_destination = vehicle.shore == farshore ? foreshore : farshore;
		Zone bigdogZone = bigdog.GetZone() != vehicle ? bigdog.GetZone() : zone_destination;
		Zone smalldog1Zone = smalldog1.GetZone() != vehicle ? smalldog1.GetZone() : zone_destination;
		Zone smalldog2Zone = smalldog2.GetZone() != vehicle ? smalldog2.GetZone() : zone_destination;
		Zone bigcatZone = bigcat.GetZone() != vehicle ? bigcat.GetZone() : zone_destination;
		Zone smallcat1Zone = smallcat1.GetZone() != vehicle ? smallcat1.GetZone() : zone_destination;
		Zone smallcat2Zone = smallcat2.GetZone() != vehicle ? smallcat2.GetZone() : zone_destination;

		// Any zone that is not foreshore counts as far, so each animal adds to exactly one bank's
		// totals.
		int foreSmallCats = 0;
		int foreDogs = 0;
		int foreBigDogs = 0;
		int foreSmallDogs = 0;
		int foreCats = 0;
		int foreBigCats = 0;

		int farSmallCats = 0;
		int farDogs = 0;
		int farBigDogs = 0;
		int farSmallDogs = 0;
		int farCats = 0;
		int farBigCats = 0;

		// Each dog adds to the dog total, and to the big-dog or small-dog total by its size.
		if (bigdogZone == foreshore)
		{
			foreDogs++;
			foreBigDogs++;
		}
		else
		{
			farDogs++;
			farBigDogs++;
		}

		if (smalldog1Zone == foreshore)
		{
			foreDogs++;
			foreSmallDogs++;
		}
		else
		{
			farDogs++;
			farSmallDogs++;
		}

		if (smalldog2Zone == foreshore)
		{
			foreDogs++;
			foreSmallDogs++;
		}
		else
		{
			farDogs++;
			farSmallDogs++;
		}

		// Likewise, every cat adds to the cat total, and to the big-cat or small-cat total.
		if (bigcatZone == foreshore)
		{
			foreCats++;
			foreBigCats++;
		}
		else
		{
			farCats++;
			farBigCats++;
		}

		if (smallcat1Zone == foreshore)
		{
			foreCats++;
			foreSmallCats++;
		}
		else
		{
			farCats++;
			farSmallCats++;
		}

		if (smallcat2Zone == foreshore)
		{
			foreCats++;
			foreSmallCats++;
		}
		else
		{
			farCats++;
			farSmallCats++;
		}

		// The rule breaks when dogs outnumber cats on a bank that has at least one cat. Example:
		// big dog, one small dog and the big cat on the foreshore give 2 > 1, a violation.
		if (foreDogs > foreCats && foreCats != 0) // Dogs win
		{
			// Sized to every animal on that bank; the checks below fill it exactly.
			Blinkable[] objs = new Blinkable[foreDogs + foreCats];
			int indice = 0;
			if (bigdogZone == foreshore) objs[indice++] = bigdog;
			if (smalldog1Zone == foreshore) objs[indice++] = smalldog1;
			if (smalldog2Zone == foreshore) objs[indice++] = smalldog2;
			if (bigcatZone == foreshore) objs[indice++] = bigcat;
			if (smallcat1Zone == foreshore) objs[indice++] = smallcat1;
			if (smallcat2Zone == foreshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleDogsVsCats, objs);
			return false;
		}
		else if (farDogs > farCats && farCats != 0) // Dogs win
		{
			Blinkable[] objs = new Blinkable[farDogs + farCats];
			int indice = 0;
			if (bigdogZone == farshore) objs[indice++] = bigdog;
			if (smalldog1Zone == farshore) objs[indice++] = smalldog1;
			if (smalldog2Zone == farshore) objs[indice++] = smalldog2;
			if (bigcatZone == farshore) objs[indice++] = bigcat;
			if (smallcat1Zone == farshore) objs[indice++] = smallcat1;
			if (smallcat2Zone == farshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleDogsVsCats, objs);
			return false;
		}
		else if (foreBigDogs >= foreSmallDogs && foreSmallDogs != 0 && foreCats == 0) // Big dog wins
		{
			Blinkable[] objs = new Blinkable[foreBigDogs + foreSmallDogs];
			int indice = 0;
			if (bigdogZone == foreshore) objs[indice++] = bigdog;
			if (smalldog1Zone == foreshore) objs[indice++] = smalldog1;
			if (smalldog2Zone == foreshore) objs[indice++] = smalldog2;

			AnnounceRuleViolation(ruleBigDogVsSmallDogs, objs);
			return false;
		}
		else if (farBigDogs >= farSmallDogs && farSmallDogs != 0 && farCats == 0) // Big dog wins
		{
			Blinkable[] objs = new Blinkable[farBigDogs + farSmallDogs];
			int indice = 0;
			if (bigdogZone == farshore) objs[indice++] = bigdog;
			if (smalldog1Zone == farshore) objs[indice++] = smalldog1;
			if (smalldog2Zone == farshore) objs[indice++] = smalldog2;

			AnnounceRuleViolation(ruleBigDogVsSmallDogs, objs);
			return false;
		}
		else if (foreBigCats >= foreSmallCats && foreSmallCats != 0 && foreDogs == 0) // Big cat wins
		{
			Blinkable[] objs = new Blinkable[foreBigCats + foreSmallCats];
			int indice = 0;
			if (bigcatZone == foreshore) objs[indice++] = bigcat;
			if (smallcat1Zone == foreshore) objs[indice++] = smallcat1;
			if (smallcat2Zone == foreshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleBigCatVsSmallCats, objs);
			return false;
		}
		else if (farBigCats >= farSmallCats && farSmallCats != 0 && farDogs == 0) // Big cat wins
		{
			Blinkable[] objs = new Blinkable[farBigCats + farSmallCats];
			int indice = 0;
			if (bigcatZone == farshore) objs[indice++] = bigcat;
			if (smallcat1Zone == farshore) objs[indice++] = smallcat1;
			if (smallcat2Zone == farshore) objs[indice++] = smallcat2;

			AnnounceRuleViolation(ruleBigCatVsSmallCats, objs);
			return false;
		}

		// else OK
		return true;
	}
}
