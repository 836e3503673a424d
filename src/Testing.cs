/*
 * Debug button that sets playerRequestedForSideShow to 1 and playerAcceptedForSideShow to 2 on
 * Main.Instance, then runs WinnerCalculation on the two card lists set in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using P31RestKit;

public class Testing : MonoBehaviour
{
    public List<string> AcceptedCard;
    public List<string> RequestedCaed;
	// Use this for initialization
    void Start ()
    {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 50), "Test"))
        {
            Main.Instance.playerRequestedForSideShow = 1;
            Main.Instance.playerAcceptedForSideShow = 2;
            WinnerCalculation.Instance.WinnerPlayerCalculation(AcceptedCard, RequestedCaed);
        }
    }
}
