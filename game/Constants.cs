/*
 * Holds game-wide static settings and lookups: advertising and coin-economy tuning values, service
 * keys, title and scenario text per zero-based level id, and screen helpers that report sizes as
 * if the device were held in landscape. Nothing is instanced and no call order is required. The
 * only state is the public static fields, which other code reads directly. The aspect-ratio helper
 * is built from the two landscape dimension helpers at the end of the class.
 */
using UnityEngine;

public class Constants
{
	// 3 failed attempts to show ad in a row then free coins
	public const int NUM_NOFILL_AD_REQUESTS_FOR_FREE_COINS = 3;

	/// <summary>
	/// Parses the major version from SystemInfo.operatingSystem by stripping the "iPhone OS "
	/// prefix and taking the text before the first dot. For example, "iPhone OS 9.3.2" becomes
	/// "9.3.2", which splits to ["9","3","2"] and returns 9. If the first piece is not a plain
	/// integer, TryParse leaves Output at 0 and 0 is returned. This happens on non-iOS strings such
	/// as "Android OS 6.0", whose first piece is "Android OS 6".
	/// </summary>
	public static int iOSVersion ()
	{
		int Output = 0;

		string[] version = SystemInfo.operatingSystem.Replace ("iPhone OS ", string.Empty).Split (new char[] {
			'.'
		});

		if (version.Length > 0) {
			int.TryParse (version [0], out Output);
		}

		return Output;
	}

	public static bool IsiPhone ()
	{
		return false;
	}

	public static float GetLandscapeAspectRatio ()
	{
		// Long side divided by short side, so the result is the same in either orientation and is
		// at least 1. For example, 1080x1920 or 1920x1080 both give about 1.78. A zero short side
		// would give infinity, or NaN if both sides are zero, because this is float division.
		return (GetLandscapeScreenWidth () / GetLandscapeScreenHeight ());
	}

	/// <summary>
	/// Per-platform keys with separate live and test sets. These are static fields rather than
	/// const, so their values can be replaced at runtime before use.
	/// </summary>
	public static string FLURRY_ID_ANDROID_LIVE = "YOUR_FLURRY_ANDROID_LIVE_KEY";
	public static string FLURRY_ID_IPHONE_LIVE = "YOUR_FLURRY_IPHONE_LIVE_KEY";
	public static string FLURRY_ID_IPAD_LIVE = "YOUR_FLURRY_IPAD_LIVE_KEY";

	public static string FLURRY_ID_ANDROID_TEST = "YOUR_FLURRY_ANDROID_TEST_KEY";
	public static string FLURRY_ID_IPHONE_TEST = "YOUR_FLURRY_IPHONE_TEST_KEY";
	public static string FLURRY_ID_IPAD_TEST = "YOUR_FLURRY_IPAD_TEST_KEY";

	public static string FYBER_APP_ID = "YOUR_FYBER_APP_ID";
	public static string FYBER_SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";
	public static string ITUNES_APP_ID = "YOUR_ITUNES_APP_ID";
		
	/// <summary>
	/// Coin economy: a new player's 3 coins cover 3 unlocks at 1 coin each, and each rewarded ad
	/// adds enough for 3 more unlocks.
	/// </summary>
	public static int DEFAULT_COINS = 3;
	public static int COST_PER_LEVEL_UNLOCK = 1;
	public static int REWARD_PER_AD = 3;
	/// <summary>
	/// Ad timing values are plain floats. Their unit and how they are compared depend on the code
	/// that reads them.
	/// </summary>
	public static float FYBER_TIME_BETWEEN_SHOWN_ADVERTISEMENTS = 360f;
	public static float FYBER_CACHE_MAX_TIME_ADVERTISEMENTS = 300f;

	/// <summary>
	/// Maps a zero-based level id (0 to 19) to its display title. Any other id, including
	/// negatives, returns "?" rather than throwing. This id range matches GetLevelScenario, so both
	/// lookups must be extended together when a level is added.
	/// </summary>
	public static string GetLevelTitle (int id)
	{
		// Titles are stored already in upper case, which matches the upper-cased scenario text.
		switch (id) {
		case 0:
			return "CHERRY PICKING";
		case 1:
			return "MINE SHAFTED";
		case 2:
			return "LOG RIDE";
		case 3:
			return "JAILHOUSE BLUES";
		case 4:
			return "HAPPY COUPLES";
		case 5:
			return "FISHERMANS FRIENDS";
		case 6:
			return "MAN VS ANIMAL";
		case 7:
			return "GONE IN 18";
		case 8:
			return "BAKERS TREATS";
		case 9:
			return "THREE JEALOUS HUSBANDS";
		case 10:
			return "PET KEEPING";
		case 11:
			return "FAMILY WEIGHTS";
		case 12:
			return "THREE BAKERS";
		case 13:
			return "DOGS & CATS";
		case 14:
			return "CAVE CONUNDRUM";
		case 15:
			return "GONE IN 30";
		case 16:
			return "BICKERING BAKERS & CLASHING CREATURES";
		case 17:
			return "TWO FAMILIES";
		case 18:
			return "PLANET OF THE FIGHTING BAKERS";
		case 19:
			return "BAG SNATCHERS";
		default:
			return "?";
		}
	}

	/// <summary>
	/// Returns the introduction text for a zero-based level id, using the same 0 to 19 range as
	/// GetLevelTitle and "?" for anything else. The "\n\n" sequences split the text into
	/// paragraphs.
	/// </summary>
	public static string GetLevelScenario (int id)
	{
		switch (id) {
		case 0:
			// 1. Cherry Picking
			return "RISING FLOOD WATERS ARE APPROACHING THE FARM.  CAN YOU GET THE FARMER AND HIS PETS TO THE SAFETY OF THE ROOFTOP?\n\nBE CAREFUL, SOME OF THE ANIMALS DON'T LIKE EACH OTHER.";
		case 1:
			// 2. Mine Shafted
			return "A MINER AND HIS ANIMALS ARE STUCK DOWN A MINE SHAFT.  TO MAKE MATTERS WORSE, SOME ANIMALS WANT TO CHASE AND BITE EACH OTHER.\n\nHELP THEM CROSS THE BROKEN BRIDGE WHILE KEEPING THEM SAFE FROM DANGER - AND EACH OTHER!";
		case 2:
			// 3. Log ride
			return "WHILE TAKING THE GORILLAS FOR THEIR DAILY WALK YOU MAY ENCOUNTER OBSTACLES.  YOU MUST BE RESOURCEFUL IF YOU WISH TO RETURN UNHARMED.\n\nUSE THE LOG TO GET EVERYONE ACROSS BUT KEEP IN MIND THAT GORILLAS WILL LAY THE SMACK DOWN ON THEIR HANDLERS IF THEY CAN GANG UP.";
		case 3:
			// 4. Jailhouse blues
			return "TRANSPORTING DANGEROUS CONVICTS IS TOUGH WORK, ESPECIALLY IF YOU ALSO HAVE 2 EGOMANIAC BAKERS MAKING DONUT DELIVERIES.  EACH BAKER CLAIMS TO MAKE THE BEST DONUTS AND WILL SPOIL EACH OTHER'S DONUTS IF GIVEN THE CHANCE.\n\nGET EVERYONE TO POLICE HQ UNHARMED.";
		case 4:
			// 5. Happy Couples
			return "SOME HUSBANDS BECOME JEALOUS FOR THE SILLIEST REASONS.  BUT WHEN YOU NEED TO CROSS ROOFTOPS BY SHARING A SMALL CABLE CAR, YOU MUST BE CONSIDERATE OF EACH OTHER.\n\nTO AVOID JEALOUSY, NO WIFE SHOULD BE LEFT NEAR OTHER MEN WITHOUT HER HUSBAND THERE.";
		case 5:
			// 6. Fishermen's Friends
			return "WHILE OUT ON A FAMILY PICNIC, YOU ASK A LOCAL FISHERMAN TO HELP YOUR FAMILY CROSS A RIVER.  CAN YOU GET EVERYONE ACROSS?\n\nANYONE CAN USE THE RAFT, BUT ITS SO SMALL IT CAN ONLY CARRY ONE ADULT OR UP TO TWO KIDS AT A TIME.";
		case 6:
			// 7. Man versus Animal
			return "IT IS BAD WHEN THE TIDE IS TOO LOW FOR YOUR BOAT TO REACH THE JETTY.  BUT WHEN YOU ARE TRANSPORTING DANGEROUS ANIMALS AS WELL, THINGS GET SERIOUS.\n\nHELP EVERYONE GET TO SHORE.  BUT BE WARNED, THE ANIMALS ARE HUNGRY SO DON'T LET THEM GANG UP ON THE ZOO KEEPERS.";
		// From this case on, the text is written in mixed case and converted with ToUpper on every
		// call, so all scenarios come out in upper case like the first seven.
		case 7:
			// 8. Gone in 18
			return "The family has an important appointment to keep, but their ferry has broken down.  Use the emergency row boat to help them arrive on time.  Each passenger takes a different time to cross.  If 2 people are on the row boat, it travels at the speed of the slowest passenger.  Can you get them there within the 18 min deadline?".ToUpper ();
		case 8:
			// 9. Baker's Treats
			return "The food chain is a funny thing.  Especially when you are a baker trying to keep your doughnuts fresh and unspoiled.  The mice will eat them if you are not careful.  The cats will eat the mice unless the mice outnumber them.  Help the baker get them all across to safety without anything being eaten.".ToUpper ();
		case 9:
			// 10. Three Jealous Husbands
			return "Trust is important to all relationships.  Without it, crossing a river becomes a challenging task.  If no husband will allow their wives to be around other males without them present, how can we get all 3 couples to safety?".ToUpper ();
		case 10:
			// 11. Pet Keeping
			return "Animal ownership requires a great amount of responsibility.  Keeping the animals safe and free from harm is a great balancing act.  Can you help the man get all his pets from A to B safely?  Prove you have what it takes to be a responsible animal owner.".ToUpper ();
		case 11:
			// 12. Family Weights
			return "A small raft is all you have to rescue your family but the raft can only hold 100kg.  Each of your family members is a different weight.  You must utilize the best balancing skills you have to save the day.".ToUpper ();
		case 12:
			// 13. Three Bakers
			return "The national Doughnut Baking Championships are on and you are running late!  You have to get 3 of the competitors to the event, but they need their doughnuts intact!  The doughnuts can’t be left with a different baker or they will be sabotaged.\nHelp get the bakers and their doughnuts across.".ToUpper ();
		case 13:
			// 14. Dogs & Cats
			return "Dogs and Cats are very intelligent creatures but they can also be very cruel.  Dogs will pick on cats if there are more dogs and the big dog will attack a lone puppy.  Can we get all our animals safely across without any trouble?".ToUpper ();
		case 14:
			// 15. Cave Conundrum
			return "Sometimes you find yourself stuck traveling with other passengers that are not so friendly.  The Gorilla will attack the boy or the cat if the man is not there to keep the peace.  The cat will attack the mouse if the man or the boy aren’t there to stop it.  Is it possible to get everyone across without any trouble?".ToUpper ();
		// The 30-minute limit named here must agree with the level's own rule, which is not stored
		// in this class.
		case 15:
			// 16. Gone in 30
			return "Time is of the essence and that is never truer than when you have an important appointment to keep.  Each passenger takes a different time to cross.  If 2 people are on the row boat, it will travel at the speed of the slowest passenger.  You will need to balance the time and passengers to get across within the 30 min time limit.".ToUpper ();
		case 16:
			// 17. Bickering Bakers and Clashing Creatures
			return "Two bakers are trying to perform a crossing with their pets.  However, The bakers don’t want to leave their baked goods alone with each other.  Also, the pets can’t be left alone or else the dog will attack the cat or the cat will attack the fish.  There is a way to get them across, but it will take great intelligence. ".ToUpper ();
		case 17:
			// 18. Two Families
			return "Two families are stuck at a crossing and only the men are willing to row the boat and the children must always have one of their parents with them.\nHow do you get everyone across safely?".ToUpper ();
		case 18:
			//19 Planet of the Fighting Bakers
			return "TWO BAKERS WERE CATERING ON A MOVIE SET WHEN THEY STARTED A FIGHT OVER WHO HAD THE BEST DONUTS.  THEY SCARED THE ANIMALS ON SET BUT STILL REFUSED TO LEAVE, SO THE APES AND THEIR KEEPERS HAD TO CHASE THE BAKERS TO THE ROOF.  CAN YOU GET THEM ALL ACROSS so they can continue the chase on the other side?".ToUpper ();
		case 19:
			// 20 Bag Snatchers
			return "TIME TO HEAD TO THE BANK TO MAKE A DEPOSIT.  PROBLEM IS, THERE'S A RIVER TO CROSS AND IF THE PEOPLE ARE LEFT WITH MORE MONEY THAN THEY OWN THEY WILL STEAL IT.  CAN YOU GET EVERYONE AND THEIR BAGS OF MONEY ACROSS?".ToUpper ();
		default:
			return "?";
		}
	}

	/// <summary>
	/// Returns the larger of the two screen dimensions, which is the width as seen in landscape.
	/// Equal sides fall through to Screen.width.
	/// </summary>
	public static float GetLandscapeScreenWidth ()
	{
		if (Screen.height > Screen.width) {
			return Screen.height;
		} else {
			return Screen.width;
		}
	}

	/// <summary>
	/// Returns the smaller screen dimension, the counterpart of GetLandscapeScreenWidth. On a
	/// square screen both methods return the same value and the aspect ratio is 1.
	/// </summary>
	public static float GetLandscapeScreenHeight ()
	{
		if (Screen.height > Screen.width) {
			return Screen.width;
		} else {
			return Screen.height;
		}
	}
}
