/*
 * Defines the baker, cats and mice crossing. It supplies a fixed 9-step hint solution and a
 * shipping check that predicts each bank after the trip. The trip is rejected when a bank without
 * the chef leaves mice with the donuts, or with cats at least matching the mice. Riders are
 * counted on the destination bank. The mice-and-donuts rule is checked before the cats-and-mice
 * rule, on both banks.
 */
using UnityEngine;
using System.Collections.Generic;

// Baker, Cat, & Mice
public class PuzzleBakerCatMice : Puzzle 
{
	public Entity chef1;
	public Entity mouse1;
	public Entity mouse2;
	public Entity mouse3;
	public Entity cat1;
	public Entity cat2;
	public Entity donuts;
	public PuzzleRule ruleCatVsMice;
	public PuzzleRule ruleMiceVsDonuts;

	/// <summary>
	/// chef1 rides in every step; the other riders change with each crossing.
	/// </summary>
	public override HintSolution GetHintSolution()
	{
		List<Entity[]> hints = new List<Entity[]>();
		Entity[] hint;

		hint = new Entity[] {chef1, cat1, donuts};
		hints.Add(hint);
		hint = new Entity[] {chef1};
		hints.Add(hint);
		hint = new Entity[] {chef1, cat2};
		hints.Add(hint);
		hint = new Entity[] {chef1};
		hints.Add(hint);
		hint = new Entity[] {chef1, mouse1, mouse2};
		hints.Add(hint);
        hint = new Entity[] { chef1, cat1, donuts };
		hints.Add(hint);
		hint = new Entity[] {chef1, cat1, mouse3};
		hints.Add(hint);
		hint = new Entity[] {chef1};
		hints.Add(hint);
		hint = new Entity[] {chef1, donuts};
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

		// Riders are placed on the shore opposite the vehicle's current one, and everyone else
		// keeps their zone. Any zone but foreshore counts as far.
		Zone zone_destination = vehicle.shore == farshore ? foreshore : farshore;
		Zone zoneChef = chef1.GetZone() != vehicle ? chef1.GetZone() : zone_destination;
		Zone zoneMouse1 = mouse1.GetZone() != vehicle ? mouse1.GetZone() : zone_destination;
		Zone zoneMouse2 = mouse2.GetZone() != vehicle ? mouse2.GetZone() : zone_destination;
		Zone zoneMouse3 = mouse3.GetZone() != vehicle ? mouse3.GetZone() : zone_destination;
		Zone zoneCat1 = cat1.GetZone() != vehicle ? cat1.GetZone() : zone_destination;
		Zone zoneCat2 = cat2.GetZone() != vehicle ? cat2.GetZone() : zone_destination;
		Zone zoneDonuts = donuts.GetZone() != vehicle ? donuts.GetZone() : zone_destination;

		int foreChefs = 0;
		int farChefs = 0;
		int foreMice = 0;
		int farMice = 0;
		int foreCats = 0;
		int farCats = 0;
		int foreDonuts = 0;
		int farDonuts = 0;

		if (zoneChef == foreshore)
		{
			foreChefs++;
		}
		else
		{
			farChefs++;
		}

		if (zoneMouse1 == foreshore)
		{
			foreMice++;
		}
		else
		{
			farMice++;
		}

		if (zoneMouse2 == foreshore)
		{
			foreMice++;
		}
		else
		{
			farMice++;
		}

		if (zoneMouse3 == foreshore)
		{
			foreMice++;
		}
		else
		{
			farMice++;
		}

		if (zoneCat1 == foreshore)
		{
			foreCats++;
		}
		else
		{
			farCats++;
		}

		if (zoneCat2 == foreshore)
		{
			foreCats++;
		}
		else
		{
			farCats++;
		}

        if (zoneDonuts == foreshore)
        {
            foreDonuts++;
        }
        else
        {
            farDonuts++;
        }

		// The donuts are at risk only when mice are present and the chef is absent. Example: if
		// the far bank holds just mouse1 and the donuts after the trip, that is 0 chefs, 1 mouse
		// and 1 donut, a violation.
		if (foreChefs == 0 && foreMice > 0 && foreDonuts > 0) // Mice win
		{
			// Sized to the mice plus the donuts on that bank, which is exactly what the checks
			// below add.
			Blinkable[] objs = new Blinkable[foreMice + foreDonuts];
			int indice = 0;
			if (zoneMouse1 == foreshore) objs[indice++] = mouse1;
			if (zoneMouse2 == foreshore) objs[indice++] = mouse2;
			if (zoneMouse3 == foreshore) objs[indice++] = mouse3;
			if (zoneDonuts == foreshore) objs[indice++] = donuts;

			AnnounceRuleViolation(ruleMiceVsDonuts, objs);
			return false;
		}
		else if (farChefs == 0 && farMice > 0 && farDonuts > 0) // Mice win
		{
			Blinkable[] objs = new Blinkable[farMice + farDonuts];
			int indice = 0;
			if (zoneMouse1 == farshore) objs[indice++] = mouse1;
			if (zoneMouse2 == farshore) objs[indice++] = mouse2;
			if (zoneMouse3 == farshore) objs[indice++] = mouse3;
			if (zoneDonuts == farshore) objs[indice++] = donuts;
			AnnounceRuleViolation(ruleMiceVsDonuts, objs);
			return false;
		}
		else if (foreChefs == 0 && foreCats >= foreMice && foreMice > 0) // Cats win
		{
			Blinkable[] objs = new Blinkable[foreMice + foreCats];
			int indice = 0;
			if (zoneMouse1 == foreshore) objs[indice++] = mouse1;
			if (zoneMouse2 == foreshore) objs[indice++] = mouse2;
			if (zoneMouse3 == foreshore) objs[indice++] = mouse3;
			if (zoneCat1 == foreshore) objs[indice++] = cat1;
			if (zoneCat2 == foreshore) objs[indice++] = cat2;
			AnnounceRuleViolation(ruleCatVsMice, objs);
			return false;
		}
		else if (farChefs == 0 && farCats >= farMice && farMice > 0) // Cats win
		{
			Blinkable[] objs = new Blinkable[farMice + farCats];
			int indice = 0;
			if (zoneMouse1 == farshore) objs[indice++] = mouse1;
			if (zoneMouse2 == farshore) objs[indice++] = mouse2;
			if (zoneMouse3 == farshore) objs[indice++] = mouse3;
			if (zoneCat1 == farshore) objs[indice++] = cat1;
			if (zoneCat2 == farshore) objs[indice++] = cat2;

			AnnounceRuleViolation(ruleCatVsMice, objs);
			return false;
		}

		// else OK
		return true;
	}
}
