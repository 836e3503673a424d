/*
 * Ranks two three-card hands and announces which player wins a side show. WinnerPlayerCalculation
 * scores the first list into playerAcceptedSideShowCount. It then hands the second list, together
 * with the first hand's ranks sorted high to low and its colors, to WinnerPlayerCalculation2,
 * which scores the second list into playerRequestedSideShowCount and compares the two codes. Codes
 * run from strongest to weakest: 1–13 three cards of one rank, 14–25 a run of one color, 26–37 a
 * run of mixed colors, 38–50 a pair, and 0 for none of these. HandleRandomCard decides between
 * hands left level by comparing their ranks from the highest down, and the result goes to
 * Main.Instance.WinnerPlayer or appwarp.Instance.DisplayWinnerForSideShow depending on the
 * "IsSlideShow" preference.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinnerCalculation : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened WinnerCalculation and is null
    /// before any has awakened; Testing reaches the calculation through it.
    /// </summary>
    public static WinnerCalculation Instance;

    /// <summary>
    /// Code of the first hand on the 0–50 scale, where a lower nonzero value is stronger and 0
    /// means no trail, run or pair; set by WinnerPlayerCalculation and read by
    /// WinnerPlayerCalculation2 when comparing.
    /// </summary>
    public int playerAcceptedSideShowCount;
    /// <summary>
    /// Code of the second hand on the same scale; it is reset to 0 in WinnerPlayerCalculation, not
    /// in WinnerPlayerCalculation2, so calling the second method directly keeps the previous value
    /// for a hand that fits no category.
    /// </summary>
    public int playerRequestedSideShowCount;

    void Awake()
    {
		Instance=this;
    }

   /// <summary>
   /// Each card string needs at least three characters: the first is compared as the color and the
   /// next two are parsed with int.Parse as the rank, 2 to 14 with the ace as 14 as the case
   /// comments show. A shorter string throws ArgumentOutOfRangeException and a non-numeric rank
   /// throws FormatException; only the first three cards of each list are scored.
   /// </summary>
   public void WinnerPlayerCalculation(List<string> playerAcceptedSideShow , List<string>playerRequestedSideShowDummy )
    {
	    // Both codes start from 0 so that a hand fitting no category scores 0 rather than the
	    // previous call's value; the second hand's code relies on this reset too.
	    playerAcceptedSideShowCount=0;
		playerRequestedSideShowCount=0;
		for(int i = 0; i< playerAcceptedSideShow.Count; i++)
		{
			// The second list is indexed with the first list's indices, so it throws
			// ArgumentOutOfRangeException if it is the shorter one.
			print ("Accepted\t:\t\t"+playerAcceptedSideShow[i]+"\t\tRequested\t:\t\t"+playerRequestedSideShowDummy[i]);
		}
        // For ranks a ≤ b ≤ c the three gaps add up to 2 × (c − a), so sum is 0 exactly when all
        // three ranks are equal; 9, 9, 9 gives gaps 0, 0, 0.
        int difference1 = Mathf.Abs(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[1].Substring(1, 2)));
        int difference2 = Mathf.Abs(int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[2].Substring(1, 2)));
        int difference3 = Mathf.Abs(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[2].Substring(1, 2)));

        int sum = difference1 + difference2 + difference3;
        if (sum == 0) //AAA
        {
            // Equal ranks make the product the rank cubed, so each case names one rank: 14 × 14 ×
            // 14 = 2744 gives code 1 and 2 × 2 × 2 = 8 gives code 13.
            int multiplication1 = int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[2].Substring(1, 2));
            switch (multiplication1)
            {
                case 2744://A
                    playerAcceptedSideShowCount = 1;
                    break;
                case 2197://K
                    playerAcceptedSideShowCount = 2;
                    break;
                case 1728://Q
                    playerAcceptedSideShowCount = 3;
                    break;
                case 1331://J
                    playerAcceptedSideShowCount = 4;
                    break;
                case 1000://T
                    playerAcceptedSideShowCount = 5;
                    break;
                case 729://9
                    playerAcceptedSideShowCount = 6;
                    break;
                case 512://8
                    playerAcceptedSideShowCount = 7;
                    break;
                case 343://7
                    playerAcceptedSideShowCount = 8;
                    break;
                case 216://6
                    playerAcceptedSideShowCount = 9;
                    break;
                case 125://5
                    playerAcceptedSideShowCount = 10;
                    break;
                case 64://4
                    playerAcceptedSideShowCount = 11;
                    break;
                case 27://3
					playerAcceptedSideShowCount = 12;
                    break;
                case 8://2
                    playerAcceptedSideShowCount = 13;
                    break;
            }
        }
        
        // sum1 is 4 whenever the highest and lowest ranks differ by 2, as in 7, 8, 9 (gaps 1, 1,
        // 2). It is also 4 for a pair such as 5, 5, 7, but that hand's product of 175 matches no
        // run case, so the code stays 0 for the pair step below.
        int difference11 = Mathf.Abs(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[1].Substring(1, 2)));
        int difference21 = Mathf.Abs(int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[2].Substring(1, 2)));
		int difference31 = Mathf.Abs(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) - int.Parse(playerAcceptedSideShow[2].Substring(1, 2)));

		int sum1 = difference11 + difference21 + difference31;
		// A, 2, 3 has gaps 12, 1 and 11 (sum 24), so it is matched instead by listing all six
		// orders of 14, 2 and 3.
		if (sum1 == 4
            ||
            (int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 3 ||
            int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 3 ||
            int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 3 ||
            int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 3 ||
            int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 3 ||
            int.Parse(playerAcceptedSideShow[2].Substring(1, 2)) == 14 && int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == 2 && int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == 3)
            )//sequence such as AKQ or A23
        {
            // Equal first characters on all three cards mean one color and codes 14–25; mixed
            // colors take the else branch and codes 26–37, so a one-color run beats a mixed run of
            // any ranks.
            if (playerAcceptedSideShow[0].Substring(0, 1).Equals(playerAcceptedSideShow[1].Substring(0, 1)) && playerAcceptedSideShow[1].Substring(0, 1).Equals(playerAcceptedSideShow[2].Substring(0, 1)))
            {
                //SEQ THEN COLOR
                int multiplication = int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[2].Substring(1, 2));
                // Each run gives its own product, so the product identifies the run: 12 × 13 × 14
                // = 2184 is code 15, and A, 2, 3 gives 14 × 2 × 3 = 84 and the top code 14.
                switch (multiplication)
                {
                    case 84://A23 (Ace,2,3)(14,2,3)
                        playerAcceptedSideShowCount = 14;
                        break;
                    case 2184://QKA (Q,K,A)(12,13,14)
                        playerAcceptedSideShowCount = 15;
                        break;
                    case 1716://JQK (J,Q,K)(11,12,13)
                        playerAcceptedSideShowCount = 16;
                        break;
                    case 1320://TJQ (T,J,Q)(10,11,12)
                        playerAcceptedSideShowCount = 17;
                        break;
                    case 990://9TJ (9,T,J)(9,10,11)
                        playerAcceptedSideShowCount = 18;
                        break;
                    case 720://89T (8,9,T)(8,9,10)
                        playerAcceptedSideShowCount = 19;
						break;
                    case 504://789 (7,8,9)(7,8,9)
                        playerAcceptedSideShowCount = 20;
                        break;
                    case 336://678 (6,7,8)
                        playerAcceptedSideShowCount = 21;
                        break;
                    case 210://567 (5,6,7)
                        playerAcceptedSideShowCount = 22;
                        break;
                    case 120://456 (4,5,6)
                        playerAcceptedSideShowCount = 23;
                        break;
                    case 60://345 (3,4,5)
                        playerAcceptedSideShowCount = 24;
                        break;
                    case 24://234 (2,3,4)
                        playerAcceptedSideShowCount = 25;
                        break;
                }
            }
            else
            {
                //COLOR THEN SEQ
                int multiplication = int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[2].Substring(1, 2));
                // Same product table as the one-color branch, with every code 12 higher.
                switch (multiplication)
                {
                    case 84://A23 (Ace,2,3)(14,2,3)
                        playerAcceptedSideShowCount = 26;
                        break;
                    case 2184://QKA (Q,K,A)(12,13,14)
                        playerAcceptedSideShowCount = 27;
                        break;
                    case 1716://JQK (J,Q,K)(11,12,13)
                        playerAcceptedSideShowCount = 28;
                        break;
                    case 1320://TJQ (T,J,Q)(10,11,12)
                        playerAcceptedSideShowCount = 29;
                        break;
                    case 990://9TJ (9,T,J)(9,10,11)
                        playerAcceptedSideShowCount = 30;
                        break;
                    case 720://89T (8,9,T)(8,9,10)
                        playerAcceptedSideShowCount = 31;
                        break;
                    case 504://789 (7,8,9)(7,8,9)
                        playerAcceptedSideShowCount = 32;
                        break;
                    case 336://678 (6,7,8)
                        playerAcceptedSideShowCount = 33;
                        break;
                    case 210://567 (5,6,7)
                        playerAcceptedSideShowCount = 34;
                        break;
                    case 120://456 (4,5,6)
                        playerAcceptedSideShowCount = 35;
                        break;
                    case 60://345 (3,4,5)
                        playerAcceptedSideShowCount = 36;
                        break;
                    case 24://234 (2,3,4)
                        playerAcceptedSideShowCount = 37;
                        break;
                }
            }
        }
        //PAIR
        if(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) != int.Parse(playerAcceptedSideShow[1].Substring(1, 2))||
        int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) != int.Parse(playerAcceptedSideShow[2].Substring(1, 2)))
		{
			// The enclosing test excludes only three equal ranks, so a trail keeps its code; a run
			// has no equal ranks, leaves multiplication2 at 0 and matches no case, so its code
			// also stands.
			int multiplication2 = 0;
			// With three equal ranks excluded, at most one of these tests can pass, so
			// multiplication2 ends as the square of the paired rank: K, 5, K passes only the third
			// test and gives 13 × 13 = 169, code 39.
			if(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == int.Parse(playerAcceptedSideShow[1].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[1].Substring(1, 2));
			}
			if(int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) == int.Parse(playerAcceptedSideShow[2].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerAcceptedSideShow[1].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[2].Substring(1, 2));
			}
			if(int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) == int.Parse(playerAcceptedSideShow[2].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerAcceptedSideShow[0].Substring(1, 2)) * int.Parse(playerAcceptedSideShow[2].Substring(1, 2));
			}
			// Squares run from 196 for aces (code 38) down to 4 for twos (code 50); with no pair
			// the value stays 0 and no case runs.
			switch (multiplication2)
			{
				case 196://AA
					playerAcceptedSideShowCount = 38;
					break;
				case 169://KK
					playerAcceptedSideShowCount = 39;
					break;
				case 144://QQ
					playerAcceptedSideShowCount = 40;
					break;
				case 121://JJ
					playerAcceptedSideShowCount = 41;
					break;
				case 100://TT
					playerAcceptedSideShowCount = 42;
					break;
				case 81://99
					playerAcceptedSideShowCount = 43;
					break;
				case 64://88
					playerAcceptedSideShowCount = 44;
					break;
				case 49://77
					playerAcceptedSideShowCount = 45;
					break;
				case 36://66
					playerAcceptedSideShowCount = 46;
					break;
				case 25://55
					playerAcceptedSideShowCount = 47;
					break;
				case 16://44
					playerAcceptedSideShowCount = 48;
					break;
				case 9://33
					playerAcceptedSideShowCount = 49;
					break;
				case 4://22
					playerAcceptedSideShowCount = 50;
					break;

			}
		}
        //End Of winner
		print (playerAcceptedSideShowCount);

		    
        // The first hand is passed on as its ranks and colors; the rank list is put in descending
        // order so HandleRandomCard can compare hands position by position, while the colors stay
        // in dealt order.
        List<int> tempAccepted = new List<int>();
		List<string> tempColorAccepted = new List<string>();
		tempAccepted.Clear ();
		tempColorAccepted.Clear ();
		for(int i = 0; i < 3; i++)
		{
			tempAccepted.Add(int.Parse(playerAcceptedSideShow[i].Substring(1, 2)));
			tempColorAccepted.Add(playerAcceptedSideShow[i].Substring(0, 1));
		}
		// Sort then Reverse yields descending order: 5, 14, 9 becomes 14, 9, 5.
		tempAccepted.Sort ();
		tempAccepted.Reverse ();
		// The first hand's code is not an argument; WinnerPlayerCalculation2 reads it from
		// playerAcceptedSideShowCount, which must therefore be set before this call.
		WinnerPlayerCalculation2(playerRequestedSideShowDummy, tempAccepted, tempColorAccepted);

    }


	/// <summary>
	/// Scores the second card list in the same way as WinnerPlayerCalculation, then announces a
	/// winner. tempAccepted must hold at least three ranks of the first hand in descending order
	/// and colorAccepted at least three of its colors, and playerAcceptedSideShowCount must already
	/// hold that hand's code.
	/// </summary>
	public void WinnerPlayerCalculation2(List<string> playerRequestedSideShow , List<int>tempAccepted , List<string>colorAccepted)
    {
		// Same spread test as for the first hand: sum is 0 only for three equal ranks.
		int difference1 = Mathf.Abs(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) - int.Parse(playerRequestedSideShow[1].Substring(1, 2)));
		int difference2 = Mathf.Abs(int.Parse(playerRequestedSideShow[1].Substring(1, 2)) - int.Parse(playerRequestedSideShow[2].Substring(1, 2)));
		int difference3 = Mathf.Abs(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) - int.Parse(playerRequestedSideShow[2].Substring(1, 2)));

		int sum = difference1 + difference2 + difference3;
		if (sum == 0) //AAA
		{
			// Trail codes 1–13 come from the rank cubed, as for the first hand.
			int multiplication1 = int.Parse(playerRequestedSideShow[0].Substring(1, 2)) * int.Parse(playerRequestedSideShow[1].Substring(1, 2)) * int.Parse(playerRequestedSideShow[2].Substring(1, 2));
			switch (multiplication1)
			{
				case 2744://A
					playerRequestedSideShowCount = 1;
					break;
				case 2197://K
					playerRequestedSideShowCount = 2;
					break;
				case 1728://Q
					playerRequestedSideShowCount = 3;
					break;
				case 1331://J
					playerRequestedSideShowCount = 4;
					break;
				case 1000://T
					playerRequestedSideShowCount = 5;
					break;
				case 729://9
					playerRequestedSideShowCount = 6;
					break;
				case 512://8
					playerRequestedSideShowCount = 7;
					break;
				case 343://7
					playerRequestedSideShowCount = 8;
					break;
				case 216://6
					playerRequestedSideShowCount = 9;
					break;
				case 125://5
					playerRequestedSideShowCount = 10;
					break;
				case 64://4
					playerRequestedSideShowCount = 11;
					break;
				case 27://3
					playerRequestedSideShowCount = 12;
					break;
				case 8://2
					playerRequestedSideShowCount = 13;
					break;
			}
		}
		
		int difference11 = Mathf.Abs(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) - int.Parse(playerRequestedSideShow[1].Substring(1, 2)));
		int difference21 = Mathf.Abs(int.Parse(playerRequestedSideShow[1].Substring(1, 2)) - int.Parse(playerRequestedSideShow[2].Substring(1, 2)));
		int difference31 = Mathf.Abs(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) - int.Parse(playerRequestedSideShow[2].Substring(1, 2)));
		
		int sum1 = difference11 + difference21 + difference31;
		// Run test as for the first hand: a spread of 2, or any order of 14, 2 and 3.
		if (sum1 == 4
		    ||
		    (int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 3 ||
		 int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 3 ||
		 int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 3 ||
		 int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 3 ||
		 int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 3 ||
		 int.Parse(playerRequestedSideShow[2].Substring(1, 2)) == 14 && int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == 2 && int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == 3)
		    )//sequence such as AKQ or A23
		{
			// One color maps the product to codes 14–25 and mixed colors to codes 26–37.
			if (playerRequestedSideShow[0].Substring(0, 1).Equals(playerRequestedSideShow[1].Substring(0, 1)) && playerRequestedSideShow[1].Substring(0, 1).Equals(playerRequestedSideShow[2].Substring(0, 1)))
			{
				//SEQ THEN COLOR
				int multiplication = int.Parse(playerRequestedSideShow[0].Substring(1, 2)) * int.Parse(playerRequestedSideShow[1].Substring(1, 2)) * int.Parse(playerRequestedSideShow[2].Substring(1, 2));
				switch (multiplication)
				{
					case 84://A23 (Ace,2,3)(14,2,3)
						playerRequestedSideShowCount = 14;
						break;
					case 2184://QKA (Q,K,A)(12,13,14)
						playerRequestedSideShowCount = 15;
						break;
					case 1716://JQK (J,Q,K)(11,12,13)
						playerRequestedSideShowCount = 16;
						break;
					case 1320://TJQ (T,J,Q)(10,11,12)
						playerRequestedSideShowCount = 17;
						break;
					case 990://9TJ (9,T,J)(9,10,11)
						playerRequestedSideShowCount = 18;
						break;
					case 720://89T (8,9,T)(8,9,10)
						playerRequestedSideShowCount = 19;
						break;
					case 504://789 (7,8,9)(7,8,9)
						playerRequestedSideShowCount = 20;
						break;
					case 336://678 (6,7,8)
						playerRequestedSideShowCount = 21;
						break;
					case 210://567 (5,6,7)
						playerRequestedSideShowCount = 22;
						break;
					case 120://456 (4,5,6)
						playerRequestedSideShowCount = 23;
						break;
					case 60://345 (3,4,5)
						playerRequestedSideShowCount = 24;
						break;
					case 24://234 (2,3,4)
						playerRequestedSideShowCount = 25;
						break;
				}
			}
			else
			{
				//COLOR THEN SEQ
				int multiplication = int.Parse(playerRequestedSideShow[0].Substring(1, 2)) * int.Parse(playerRequestedSideShow[1].Substring(1, 2)) * int.Parse(playerRequestedSideShow[2].Substring(1, 2));
				switch (multiplication)
				{
					case 84://A23 (Ace,2,3)(14,2,3)
						playerRequestedSideShowCount = 26;
						break;
					case 2184://QKA (Q,K,A)(12,13,14)
						playerRequestedSideShowCount = 27;
						break;
					case 1716://JQK (J,Q,K)(11,12,13)
						playerRequestedSideShowCount = 28;
						break;
					case 1320://TJQ (T,J,Q)(10,11,12)
						playerRequestedSideShowCount = 29;
						break;
					case 990://9TJ (9,T,J)(9,10,11)
						playerRequestedSideShowCount = 30;
						break;
					case 720://89T (8,9,T)(8,9,10)
						playerRequestedSideShowCount = 31;
						break;
					case 504://789 (7,8,9)(7,8,9)
						playerRequestedSideShowCount = 32;
						break;
					case 336://678 (6,7,8)
						playerRequestedSideShowCount = 33;
						break;
					case 210://567 (5,6,7)
						playerRequestedSideShowCount = 34;
						break;
					case 120://456 (4,5,6)
						playerRequestedSideShowCount = 35;
						break;
					case 60://345 (3,4,5)
						playerRequestedSideShowCount = 36;
						break;
					case 24://234 (2,3,4)
						playerRequestedSideShowCount = 37;
						break;
				}
			}
		}
		//PAIR
		if(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) != int.Parse(playerRequestedSideShow[1].Substring(1, 2))||
		   int.Parse(playerRequestedSideShow[0].Substring(1, 2)) != int.Parse(playerRequestedSideShow[2].Substring(1, 2)))
		{
			// Pair codes 38–50 come from the square of the paired rank; the step is skipped only
			// for three equal ranks, so trail and run codes survive.
			int multiplication2 = 0;
			if(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == int.Parse(playerRequestedSideShow[1].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerRequestedSideShow[0].Substring(1, 2)) * int.Parse(playerRequestedSideShow[1].Substring(1, 2));
			}
			if(int.Parse(playerRequestedSideShow[1].Substring(1, 2)) == int.Parse(playerRequestedSideShow[2].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerRequestedSideShow[1].Substring(1, 2)) * int.Parse(playerRequestedSideShow[2].Substring(1, 2));
			}
			if(int.Parse(playerRequestedSideShow[0].Substring(1, 2)) == int.Parse(playerRequestedSideShow[2].Substring(1, 2)))
			{
				multiplication2 = int.Parse(playerRequestedSideShow[0].Substring(1, 2)) * int.Parse(playerRequestedSideShow[2].Substring(1, 2));
			}
			switch (multiplication2)
			{
				case 196://AA
					playerRequestedSideShowCount = 38;
					break;
				case 169://KK
					playerRequestedSideShowCount = 39;
					break;
				case 144://QQ
					playerRequestedSideShowCount = 40;
					break;
				case 121://JJ
					playerRequestedSideShowCount = 41;
					break;
				case 100://TT
					playerRequestedSideShowCount = 42;
					break;
				case 81://99
					playerRequestedSideShowCount = 43;
					break;
				case 64://88
					playerRequestedSideShowCount = 44;
					break;
				case 49://77
					playerRequestedSideShowCount = 45;
					break;
				case 36://66
					playerRequestedSideShowCount = 46;
					break;
				case 25://55
					playerRequestedSideShowCount = 47;
					break;
				case 16://44
					playerRequestedSideShowCount = 48;
					break;
				case 9://33
					playerRequestedSideShowCount = 49;
					break;
				case 4://22
					playerRequestedSideShowCount = 50;
					break;
				
			}
		}
		//End Of winner
		print (playerRequestedSideShowCount);


		// The second hand's ranks in descending order and its colors in dealt order, built like
		// the first hand's lists.
		List<int> tempRequested = new List<int>();
		List<string> tempColorReuested = new List<string>();
		tempRequested.Clear ();
		tempColorReuested.Clear ();
		
		for(int i = 0; i < 3; i++)
		{
			tempRequested.Add(int.Parse(playerRequestedSideShow[i].Substring(1, 2)));
			tempColorReuested.Add(playerRequestedSideShow[i].Substring(0, 1));
		}

		tempRequested.Sort ();
		tempRequested.Reverse ();

		// When both hands are only a pair or nothing, a flush beats the other; when both are flushes,
		// the highest cards decide.
		if((playerRequestedSideShowCount == 0 || playerRequestedSideShowCount >= 38) && (playerAcceptedSideShowCount == 0 || playerAcceptedSideShowCount >= 38))
		{
			// Reached only when neither hand is a trail or a run. Example: a mixed-color pair of
			// aces (code 38) as the first hand against a one-color 9, 6, 2 (code 0) fails the
			// first two tests and passes the third, so the second hand wins even though its code
			// is 0.
			if(colorAccepted[0].Equals(colorAccepted[1]) 
			   && colorAccepted[0].Equals(colorAccepted[2])
			   && tempColorReuested[0].Equals(tempColorReuested[1])
			   && tempColorReuested[0].Equals(tempColorReuested[2]))
			{
				// The codes are not consulted here, so a pair inside a one-color hand gives no
				// advantage over another one-color hand.
				HandleRandomCard(tempAccepted , tempRequested);
				return;
			}
			else if(colorAccepted[0].Equals(colorAccepted[1]) && colorAccepted[0].Equals(colorAccepted[2]))
			{
				// PlayerPrefs.GetInt returns 0 when the "IsSlideShow" key is absent, so
				// Main.Instance.WinnerPlayer is the default announcement; otherwise
				// appwarp.Instance.DisplayWinnerForSideShow gets the winning player first and the
				// losing player second.
				if(PlayerPrefs.GetInt("IsSlideShow") == 0)
				{
					Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
				}
                else
                {
                    appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow,Main.Instance.playerRequestedForSideShow); 
                }
				// Returning stops the code comparison below from announcing again; a one-color
				// hand with code 0 against a pair with code 38 would otherwise also be given to
				// the pair.
				return;
			}
			else if(tempColorReuested[0].Equals(tempColorReuested[1]) && tempColorReuested[0].Equals(tempColorReuested[2]))
			{
				// Only the second hand is of one color, so it wins.
				if(PlayerPrefs.GetInt("IsSlideShow") == 0)
				{
					Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
				}
                else
                {
                    appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
                }
				return;
			}
		}
		// Two hands with code 0, neither of one color, go to the rank comparison; none of the
		// branches below match two zero codes, so this stays the only announcement.
		if(playerRequestedSideShowCount == 0 && playerAcceptedSideShowCount == 0)
		{
			HandleRandomCard(tempAccepted , tempRequested);
		}

		// From here the lower nonzero code wins and a code of 0 loses to any nonzero one; for
		// example, a mixed run K, Q, J (code 28) as the first hand beats a pair of aces (code 38)
		// in this branch.
		if(playerAcceptedSideShowCount < playerRequestedSideShowCount && playerAcceptedSideShowCount != 0)
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow, Main.Instance.playerRequestedForSideShow);
            }
		}
		else if(playerAcceptedSideShowCount > playerRequestedSideShowCount && playerRequestedSideShowCount != 0)
		{
			// The second hand has the lower nonzero code, so it wins.
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
            }
		}
		else if(playerAcceptedSideShowCount < playerRequestedSideShowCount && playerAcceptedSideShowCount == 0)
		{
			// Only the second hand fits a category, so it beats the first hand's code 0.
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
            }
		}
		else if(playerAcceptedSideShowCount > playerRequestedSideShowCount && playerRequestedSideShowCount == 0)
		{
			// Only the first hand fits a category, so it beats the second hand's code 0.
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow, Main.Instance.playerRequestedForSideShow);
            }
		}
		else if(playerAcceptedSideShowCount >= 38 && playerAcceptedSideShowCount == playerRequestedSideShowCount)
		{
			// Two pairs of the same rank: the third card decides.
			HandleRandomCard(tempAccepted , tempRequested);
		}
		else if(playerAcceptedSideShowCount != 0 && playerRequestedSideShowCount != 0 && playerAcceptedSideShowCount == playerRequestedSideShowCount)
		{
			// Equal codes from 1 to 37, meaning the same trail or the same run, are not broken
			// further; the first hand is announced on both paths.
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow);
				Debug.LogError("tie");
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow,Main.Instance.playerRequestedForSideShow); 
            }
		}

    }


	/// <summary>
	/// Compares two descending rank lists, each with at least three entries, one position at a
	/// time; the first position that differs decides, and colors play no part. It is reached for
	/// two one-color hands, two hands with code 0, and pairs of the same rank.
	/// </summary>
	void HandleRandomCard(List<int>tempAccepted , List<int>tempRequested)
	{
		if (tempAccepted [0] > tempRequested [0]) {
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow,Main.Instance.playerRequestedForSideShow); 
            }
		}
		else if(tempAccepted [0] < tempRequested [0])
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
            }
		}
		
		else if(tempAccepted [1] > tempRequested [1])
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow, Main.Instance.playerRequestedForSideShow); 
            }
		}
		else if(tempAccepted [1] < tempRequested [1])
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
            }
		}
		
		else if(tempAccepted [2] > tempRequested [2])
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow, Main.Instance.playerRequestedForSideShow); 
            }
		}
		else if(tempAccepted [2] < tempRequested [2])
		{
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerRequestedForSideShow); 
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerRequestedForSideShow, Main.Instance.playerAcceptedForSideShow); 
            }
		}
		else
		{
			// All three ranks are equal, so the first hand is announced.
			if(PlayerPrefs.GetInt("IsSlideShow") == 0)
			{
				Main.Instance.WinnerPlayer(Main.Instance.playerAcceptedForSideShow);
			}
            else
            {
                appwarp.Instance.DisplayWinnerForSideShow(Main.Instance.playerAcceptedForSideShow, Main.Instance.playerRequestedForSideShow);
            }
		}
	}

}
