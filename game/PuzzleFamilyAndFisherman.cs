/*
 * Holds a thirteen-step hint for a family-and-fisherman crossing and adds a boarding rule on top
 * of the base capacity rule. Under that rule, an adult may board only an empty vehicle, and nobody
 * may join an adult who is already aboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleFamilyAndFisherman : Puzzle
{
   // The puzzle's entities. (These must be public variables for safety. But you shouldn't modify them in the Editor.)
   public Entity    father;
   public Entity    mother;
   public Entity    boy;
   public Entity    girl;
   public Entity    fisherman;
	
   public override HintSolution GetHintSolution()
   {
      List< Entity[] > lstSolution = new List< Entity[] >();

      Entity[] moveListEntry00 = new Entity[ 2 ]{ boy, girl };
      Entity[] moveListEntry01 = new Entity[ 1 ]{ boy };
      Entity[] moveListEntry02 = new Entity[ 1 ]{ mother };
      Entity[] moveListEntry03 = new Entity[ 1 ]{ girl };
      Entity[] moveListEntry04 = new Entity[ 2 ]{ boy, girl };
      Entity[] moveListEntry05 = new Entity[ 1 ]{ boy };
      Entity[] moveListEntry06 = new Entity[ 1 ]{ father };
      Entity[] moveListEntry07 = new Entity[ 1 ]{ girl };
      Entity[] moveListEntry08 = new Entity[ 2 ]{ boy, girl };
      Entity[] moveListEntry09 = new Entity[ 1 ]{ boy };
      Entity[] moveListEntry10 = new Entity[ 1 ]{ fisherman };
      Entity[] moveListEntry11 = new Entity[ 1 ]{ girl };
      Entity[] moveListEntry12 = new Entity[ 2 ]{ boy, girl };

      lstSolution.Add( moveListEntry00 );
      lstSolution.Add( moveListEntry01 );
      lstSolution.Add( moveListEntry02 );
      lstSolution.Add( moveListEntry03 );
      lstSolution.Add( moveListEntry04 );
      lstSolution.Add( moveListEntry05 );
      lstSolution.Add( moveListEntry06 );
      lstSolution.Add( moveListEntry07 );
      lstSolution.Add( moveListEntry08 );
      lstSolution.Add( moveListEntry09 );
      lstSolution.Add( moveListEntry10 );
      lstSolution.Add( moveListEntry11 );
      lstSolution.Add( moveListEntry12 );

      return new HintSolution( lstSolution );
   }

	// Requirements for entering a vehicle.
	protected override bool WillBoardVehicleObeyCapacityRule ( Entity entity )
	{
		// Return true it there's no violation of the base capacity rule.
		if ( !base.WillBoardVehicleObeyCapacityRule ( entity ) )
			return false;

		// Now, check the capacity rule violation specific to this puzzle.
		int adultsOnBoard = 0;
		int childrenOnBoard = 0;
		// Father, mother and fisherman count as adults. The other entities are treated as
		// non-adults when they board.
		bool boarderIsAdult = entity == father || entity == mother || entity == fisherman;
		// Tallies the people already aboard, not counting the one boarding. Occupants that match
		// none of the five entities count toward neither tally.
		for ( int i = 0; i < vehicle.Occupants.Length; i++ )
		{
			if ( vehicle.Occupants[ i ] == father )
				adultsOnBoard++;
			else if ( vehicle.Occupants[ i ] == mother )
				adultsOnBoard++;
			else if ( vehicle.Occupants[ i ] == boy )
				childrenOnBoard++;
			else if ( vehicle.Occupants[ i ] == girl )
				childrenOnBoard++;
			else if ( vehicle.Occupants[ i ] == fisherman )
				adultsOnBoard++;
		}

		// An adult always crosses alone.
		if ( adultsOnBoard >= 1 || ( childrenOnBoard >= 1 && boarderIsAdult ) )
		{
			// For example, boy aboard and girl boarding gives adults 0 and children 1, with a
			// child boarder, so boarding is allowed. Boy aboard and mother boarding is rejected.
			// So is anyone joining the fisherman.
			return false;
		}

		return true;
	}
}
