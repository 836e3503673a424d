/*
 * Holds the stake settings for the card table and the current blind and chaal amounts shown beside
 * five seats. A level comes from one fixed table of twenty entries and sets boot, blind count, pot
 * limit and max bet. The level is picked in one of three ways: from the stored chip count at
 * Start, from the slider, or from an exact boot value. Each of those paths ends in
 * UpdateLblForCreatetable, which also resets the amounts. Per-screen plus and minus buttons double
 * or halve both amounts together and swap which buttons take clicks, and UpdateLable writes the
 * results through Main.Instance.
 */
using UnityEngine;
using System.Collections.Generic;
public class AmountCalculation : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts, FBHandler among them, can reach the table settings without a
	/// reference; the last instance to wake is the one kept.
	/// </summary>
	public static AmountCalculation Instance;
	
	/// <summary>
	/// Five-entry lists where index 0 to 4 matches screens 1 to 5; the plus and minus handlers and
	/// UpdateBtn index them directly.
	/// </summary>
	List<GameObject> btnPlusChall = new List<GameObject>();
	List<GameObject> btnPlusBlind = new List<GameObject>();
	
	List<GameObject> btnMinusChall = new List<GameObject>();
	List<GameObject> btnMinusBlind = new List<GameObject>();
	
	
	public int baseAmount;
	/// <summary>
	/// Current stakes: UpdateLblForCreatetable sets chaal to twice blind, and the plus and minus
	/// handlers scale both together, so boot 2 starts at blind 2 and chaal 4.
	/// </summary>
	public int blindAmount;
	public int challAmount;
	
	public int potLimit;
	/// <summary>
	/// Doubling cap: the plus handlers refuse once blindAmount reaches half of this value.
	/// </summary>
	public int maxBet;
	
	public int noOfBlind;
	
	public UISlider sliderVal;
	
	/// <summary>
	/// Level picked by the slider, kept apart from playerLavleNo, which is set from the chip count.
	/// </summary>
	public int playerLavleNoForCreateTable;
	public List<UILabel> lblCreateGame = new List<UILabel>();
	
	public List<int> valueCreatGame = new List<int>();

	public int playerLavleNo;
	void Awake()
	{
		Instance=this;
		
		// GameObject.Find only returns active objects, so all five screens must be active at
		// Awake, or the later GetComponent calls get null entries.
		for(int i=0;i<5;i++)
		{
			btnPlusChall.Add(GameObject.Find("ChaalScrren" + (i+1) + "/btnPlus"));
			btnPlusBlind.Add(GameObject.Find("BlindScrren" + (i+1) + "/btnPlus"));
			
			btnMinusBlind.Add(GameObject.Find("ChaalScrren" + (i+1) + "/btnMinus"));
			btnMinusChall.Add(GameObject.Find("BlindScrren" + (i+1) + "/btnMinus"));
		}
		
	   
	}
	
	// Use this for initialization
	void Start ()
	{
		// The first settings come from the stored chip count, not from the slider.
		PlayerLavleManager();
	}
	
	
	public void BtnPlus_1()
	{	
		// Example with boot 2 and max bet 256: blind doubles 2, 4 up to 128 while chaal goes 4 up
		// to 256; at blind 128, 256 >= 256 stops it, so chaal never passes maxBet. A refused press
		// leaves the buttons as they were.
		if((blindAmount*2)>=maxBet || blindAmount>=(maxBet/2))
			return;
		challAmount*=2;
		blindAmount*=2;
		UpdateLable();
		
		// After one doubling, this screen's plus buttons stop taking clicks until its minus is
		// pressed, so each screen holds one doubling before it must be undone.
		EnableMinusBtn(0);
	}
	
	public void BtnPlus_2()
	{
		if((blindAmount*2)>=maxBet || blindAmount>=(maxBet/2))
			return;
		challAmount*=2;
		blindAmount*=2;
		UpdateLable();
		
		EnableMinusBtn(1);
	}
	
	public void BtnPlus_3()
	{	
		if((blindAmount*2)>=maxBet || blindAmount>=(maxBet/2))
			return;
		challAmount*=2;
		blindAmount*=2;
		UpdateLable();
		
		EnableMinusBtn(2);
	}
	
	public void BtnPlus_4()
	{
		if((blindAmount*2)>=maxBet || blindAmount>=(maxBet/2))
			return;
		challAmount*=2;
		blindAmount*=2;
		UpdateLable();
		
		EnableMinusBtn(3);
	}
	
	public void BtnPlus_5()
	{
		if((blindAmount*2)>=maxBet || blindAmount>=(maxBet/2))
			return;
		challAmount*=2;
		blindAmount*=2;
		UpdateLable();
		
		EnableMinusBtn(4);
	}
	
	public void BtnMinus_1()
	{
		// Integer halving rounds odd values down, so 3 becomes 1, and no lower bound is checked.
		challAmount/=2;
		blindAmount/=2;
		UpdateLable();
		
		EnablePlusBtn(0);
	}
	
	public void BtnMinus_2()
	{
		challAmount/=2;
		blindAmount/=2;
		UpdateLable();
		
		EnablePlusBtn(1);
	}
	
	public void BtnMinus_3()
	{
		challAmount/=2;
		blindAmount/=2;
		UpdateLable();
		
		EnablePlusBtn(2);
	}
	
	public void BtnMinus_4()
	{
		challAmount/=2;
		blindAmount/=2;
		UpdateLable();
		
		EnablePlusBtn(3);
	}
	
	public void BtnMinus_5()
	{
		challAmount/=2;
		blindAmount/=2;
		UpdateLable();
		
		EnablePlusBtn(4);
	}
	
	/// <summary>
	/// Returns screen val to its undoubled state: plus clickable, minus not.
	/// </summary>
	void EnablePlusBtn(int val)
	{
		btnPlusBlind[val].GetComponent<BoxCollider>().enabled=true;
		btnPlusChall[val].GetComponent<BoxCollider>().enabled=true;	
		
		btnMinusBlind[val].GetComponent<BoxCollider>().enabled=false;
		btnMinusChall[val].GetComponent<BoxCollider>().enabled=false;
	}
	
	void EnableMinusBtn(int val)
	{
		btnPlusBlind[val].GetComponent<BoxCollider>().enabled=false;
		btnPlusChall[val].GetComponent<BoxCollider>().enabled=false;	
		
		btnMinusBlind[val].GetComponent<BoxCollider>().enabled=true;
		btnMinusChall[val].GetComponent<BoxCollider>().enabled=true;
	}
	
	/// <summary>
	/// Same collider changes as EnablePlusBtn, exposed so other scripts can reset a screen's
	/// buttons.
	/// </summary>
	public void UpdateBtn(int val)
	{
		btnPlusBlind[val].GetComponent<BoxCollider>().enabled=true;
		btnPlusChall[val].GetComponent<BoxCollider>().enabled=true;	
		
		btnMinusBlind[val].GetComponent<BoxCollider>().enabled=false;
		btnMinusChall[val].GetComponent<BoxCollider>().enabled=false;
	}
	
	/// <summary>
	/// Only redraws the labels from the current amounts; neither value is changed.
	/// </summary>
	public void DoubleAmount()
	{
		UpdateLable();
	}
	
	void UpdateLable()
	{
		// Each of the five seats shows chaal once that player has seen cards and blind otherwise,
		// so Main.Instance needs five entries in both playerCardSeen and lblAmount.
		for(int i=0;i<5;i++)
		{
			if(Main.Instance.playerCardSeen[i])
				Main.Instance.lblAmount[i].GetComponent<UILabel>().text = challAmount.ToString();
			else
				Main.Instance.lblAmount[i].GetComponent<UILabel>().text = blindAmount.ToString();
		}
		
	}
	
	/// <summary>
	/// Overwrites both stakes from the caller and redraws; level, pot limit and max bet stay as
	/// they were.
	/// </summary>
	public void UpdateAmount(int blindAmountToUpdate,int challAmountToUpdate,int totalAmountToUpdate)
	{
		blindAmount = blindAmountToUpdate;
		
		challAmount = challAmountToUpdate;
		
		UpdateLable();
	}
	
	#region Offline
	
	/// <summary>
	/// The checks are not chained with else, so every threshold at or below the slider value
	/// applies in turn and the highest one wins. For example, 0.5 passes every check up to 0.473684
	/// and ends at level 10, boot 15. A value above 0 but below 0.0526315 matches none and leaves
	/// the earlier settings.
	/// </summary>
	public void BtnSliderValue()
	{
		if(Mathf.Abs(sliderVal.value) == 0) //$2
		{
			playerLavleNoForCreateTable = 1;
		 	UpdateLblForCreatetable(2,4,4096,256);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.0526315f) //$3
		{
			playerLavleNoForCreateTable = 2;
		 	UpdateLblForCreatetable(3,4,6144,384);	
		}
		
		
		if(Mathf.Abs(sliderVal.value) >= 0.105263f) //$4
		{
			
			playerLavleNoForCreateTable = 3;
			UpdateLblForCreatetable(4,4,8192,512);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.157894f) //$5
		{
			playerLavleNoForCreateTable = 4;
			UpdateLblForCreatetable(5,4,10240,640);	
		}
		
		
		if(Mathf.Abs(sliderVal.value) >= 0.210526f) //$6
		{
			playerLavleNoForCreateTable = 5;
			UpdateLblForCreatetable(6,4,12288,768);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.263157f) //$7
		{
			
			playerLavleNoForCreateTable = 6;
			UpdateLblForCreatetable(7,4,14336,896);	
		}
		
		if(Mathf.Abs(sliderVal.value) >=0.315789f) //$8
		{
			
			playerLavleNoForCreateTable = 7;
			UpdateLblForCreatetable(8,4,16384,1024);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.36842f) //$9
		{
			playerLavleNoForCreateTable = 8;
			UpdateLblForCreatetable(9,4,18432,1152);	
		}
		
		if(Mathf.Abs(sliderVal.value) >=0.421052f) //$10
		{
			playerLavleNoForCreateTable = 9;
			UpdateLblForCreatetable(10,4,20480,1280);	
		}
		
	if(Mathf.Abs(sliderVal.value) >= 0.473684f) //$15
		{
			playerLavleNoForCreateTable = 10;
			UpdateLblForCreatetable(15,4,30720,1920);	
		}
		
		
		if(Mathf.Abs(sliderVal.value) >=0.526315f) //$20
		{
			playerLavleNoForCreateTable = 11;
			UpdateLblForCreatetable(20,4,40960,2560);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.578947f) //$25
		{
			playerLavleNoForCreateTable = 12;
			UpdateLblForCreatetable(25,4,51200,3200);	
		}
		
		
		if(Mathf.Abs(sliderVal.value) >= 0.631578f) //$30
		{
			playerLavleNoForCreateTable = 13;
			UpdateLblForCreatetable(30,4,61440,3840);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.68421f) //$40
		{
			playerLavleNoForCreateTable = 14;
			UpdateLblForCreatetable(40,4,81920,5120);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.736842f) //$50
		{
			playerLavleNoForCreateTable = 15;
			UpdateLblForCreatetable(50,4,102400,6400);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.789473f) //$75
		{
			playerLavleNoForCreateTable = 16;
			UpdateLblForCreatetable(75,4,153600,9600);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.842105) //$100
		{
			playerLavleNoForCreateTable = 17;
			UpdateLblForCreatetable(100,4,204800,12800);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.894736f) //$200
		{
			playerLavleNoForCreateTable = 18;
			UpdateLblForCreatetable(200,4,409600,25600);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 0.947368f) //$250
		{
			playerLavleNoForCreateTable = 19;
			UpdateLblForCreatetable(250,4,512000,32000);	
		}
		
		if(Mathf.Abs(sliderVal.value) >= 1f) //$500
		{
			playerLavleNoForCreateTable = 20;
			UpdateLblForCreatetable(500,4,1024000,64000);	
		}
		
		
	}
	
	/// <summary>
	/// Every table level uses pot = boot × 2048 and max bet = boot × 128, so boot 2 gives 4096 and
	/// 256. Resetting blind and chaal drops any doubling done with the plus buttons. lblCreateGame
	/// needs at least four labels, filled in the order boot, blinds, pot, max bet.
	/// </summary>
	public void UpdateLblForCreatetable(int boot,int blindNo,int pot, int maxbet)
	{
		baseAmount = boot;
		noOfBlind = blindNo;
		potLimit = pot;
		maxBet = maxbet;
		
		blindAmount = baseAmount;
		challAmount = baseAmount*2;
		
		lblCreateGame[0].text = baseAmount.ToString();
		lblCreateGame[1].text = noOfBlind.ToString();
		lblCreateGame[2].text = potLimit.ToString();
		lblCreateGame[3].text = maxBet.ToString();
	}
	
	/// <summary>
	/// Matches boot exactly against the same table as the slider; any other value changes nothing,
	/// and playerLavleNoForCreateTable is left untouched.
	/// </summary>
	public void SetValue(int boot)
	{
		if(boot == 2) //$2
		{
			UpdateLblForCreatetable(2,4,4096,256);	
		}
		
		if(boot == 3) //$3
		{
			UpdateLblForCreatetable(3,4,6144,384);	
		}
		
		
		if(boot == 4) //$4
		{
			UpdateLblForCreatetable(4,4,8192,512);	
		}
		
		if(boot == 5) //$5
		{
			UpdateLblForCreatetable(5,4,10240,640);	
		}
		
		if(boot == 6) //$6
		{
			UpdateLblForCreatetable(6,4,12288,768);	
		}
		
		if(boot == 7) //$7
		{
			UpdateLblForCreatetable(7,4,14336,896);	
		}
		
		if(boot == 8) //$8
		{
			UpdateLblForCreatetable(8,4,16384,1024);	
		}
		
		if(boot == 9) //$9
		{
			UpdateLblForCreatetable(9,4,18432,1152);	
		}
		
		if(boot == 10) //$10
		{
			UpdateLblForCreatetable(10,4,20480,1280);	
		}
		
		if(boot == 15) //$15
		{
			UpdateLblForCreatetable(15,4,30720,1920);	
		}
		
		if(boot == 20) //$20
		{
			UpdateLblForCreatetable(20,4,40960,2560);	
		}
		
		if(boot == 25) //$25
		{
			UpdateLblForCreatetable(25,4,51200,3200);	
		}
		
		if(boot == 30) //$30
		{
			UpdateLblForCreatetable(30,4,61440,3840);	
		}
		
		if(boot == 40) //$40
		{
			UpdateLblForCreatetable(40,4,81920,5120);	
		}
		
		if(boot == 50) //$50
		{
			UpdateLblForCreatetable(50,4,102400,6400);	
		}
		
		if(boot == 75) //$75
		{
			UpdateLblForCreatetable(75,4,153600,9600);	
		}
		
		if(boot == 100) //$100
		{
			UpdateLblForCreatetable(100,4,204800,12800);	
		}
		
		if(boot == 200) //$200
		{
			UpdateLblForCreatetable(200,4,409600,25600);	
		}
		
		if(boot == 250) //$250
		{
			UpdateLblForCreatetable(250,4,512000,32000);	
		}
		
		if(boot == 500) //$500
		{
			UpdateLblForCreatetable(500,4,1024000,64000);	
		}
	}
	
	public void PlayerLavleManager()
	{
		// GetInt returns 0 for a missing key, and 6 chips or fewer match no band, so nothing is
		// set in that case.
		int playerChipes = PlayerPrefs.GetInt("PlayerChipes");
		// Each band's upper bound is boot × 512, such as 1024 for boot 2 and 128000 for boot 250.
		// For example, 5000 chips falls in 4608 to 5120, giving level 9, boot 10, pot 20480 and
		// max bet 1280.
		if(playerChipes > 6 && playerChipes <= 1024)
		{
			playerLavleNo = 1;
			UpdateLblForCreatetable(2,4,4096,256);	
		}
		else if(playerChipes > 1024 && playerChipes <= 1536)
		{
			playerLavleNo = 2;
			UpdateLblForCreatetable(3,4,6144,384);
		}
		else if(playerChipes > 1536 && playerChipes <= 2048)
		{
			playerLavleNo = 3;
			UpdateLblForCreatetable(4,4,8192,512);	
		}
		else if(playerChipes > 2048 && playerChipes <= 2560)
		{
			playerLavleNo = 4;
			UpdateLblForCreatetable(5,4,10240,640);	
		}
		else if(playerChipes > 2560 && playerChipes <= 3072)
		{
			playerLavleNo = 5;
			UpdateLblForCreatetable(6,4,12288,768);	
		}
		else if(playerChipes > 3072 && playerChipes <= 3584)
		{
			playerLavleNo = 6;
			UpdateLblForCreatetable(7,4,14336,896);	
		}
		else if(playerChipes > 3584 && playerChipes <= 4096)
		{
			playerLavleNo = 7;
			UpdateLblForCreatetable(8,4,16384,1024);	
		}
		else if(playerChipes > 4096 && playerChipes <= 4608)
		{
			playerLavleNo = 8;
			UpdateLblForCreatetable(9,4,18432,1152);	
		}
		else if(playerChipes > 4608 && playerChipes <= 5120)
		{
			playerLavleNo = 9;
			UpdateLblForCreatetable(10,4,20480,1280);	
		}
		else if(playerChipes > 5120 && playerChipes <= 7680)
		{
			playerLavleNo = 10;
			UpdateLblForCreatetable(15,4,30720,1920);	
		}
		else if(playerChipes > 7680 && playerChipes <= 10240)
		{
			playerLavleNo = 11;
			UpdateLblForCreatetable(20,4,40960,2560);	
		}
		else if(playerChipes > 10240 && playerChipes <= 12800)
		{
			playerLavleNo = 12;
			UpdateLblForCreatetable(25,4,51200,3200);	
		}
		else if(playerChipes > 12800 && playerChipes <= 15360)
		{
			playerLavleNo = 13;
			UpdateLblForCreatetable(30,4,61440,3840);	
		}
		else if(playerChipes > 15360 && playerChipes <= 20480)
		{
			playerLavleNo = 14;
			UpdateLblForCreatetable(40,4,81920,5120);	
		}
		else if(playerChipes > 20480 && playerChipes <= 25600)
		{
			playerLavleNo = 15;
			UpdateLblForCreatetable(50,4,102400,6400);	
		}
		else if(playerChipes > 25600 && playerChipes <= 38400)
		{
			playerLavleNo = 16;
			UpdateLblForCreatetable(75,4,153600,9600);	
		}
		else if(playerChipes > 38400 && playerChipes <= 51200)
		{
			playerLavleNo = 17;
			UpdateLblForCreatetable(100,4,204800,12800);	
		}
		else if(playerChipes > 51200 && playerChipes <= 102400)
		{
			playerLavleNo = 18;
			UpdateLblForCreatetable(200,4,409600,25600);	
		}
		else if(playerChipes > 102400 && playerChipes <= 128000)
		{
			playerLavleNo = 19;
			UpdateLblForCreatetable(250,4,512000,32000);	
		}
		else if(playerChipes > 128000)
		{
			playerLavleNo = 20;
			UpdateLblForCreatetable(500,4,1024000,64000);	
		}
		
		
	}
	
	public void ReSetValue()
	{
		// Re-applies the current level, which puts blind and chaal back to boot and twice boot
		// after any doubling.
		SetValue(baseAmount);
	}
	
	#endregion
}
