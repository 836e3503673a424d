/*
 * Closes pop-up panels: each ScaleDownPopUp method sets GUIManager.Instance.gameState to the
 * screen to return to and tweens this object's scale to zero over 0.5 seconds.
 * ShackPopUpCreatTable and ScalePopUp hide the object when called while its x scale is exactly 0.
 */
using UnityEngine;

public class TweenManager : MonoBehaviour
{
	public GameObject slide;
	public GameObject thumb;

    public void ScaleDownPopUpCreattable()
    {
		GUIManager.Instance.gameState="MainMenuScreen";
		TweenScale.Begin(this.gameObject,0.5f,Vector3.zero);
    }


	public void ScaleDownPopUpInfo()
	{
		GUIManager.Instance.gameState="GamePlayScreen";
		TweenScale.Begin(this.gameObject,0.5f,Vector3.zero);
	}

	public void ScaleDownPopUpPlayerInfo()
	{
		GUIManager.Instance.gameState="MainMenuScreen";
		TweenScale.Begin(this.gameObject,0.5f,Vector3.zero);
	}

	public void ScaleDownPopUpAboutGame()
	{
		GUIManager.Instance.gameState="MenuSettingScreen";
		TweenScale.Begin(this.gameObject,0.5f,Vector3.zero);
	}

	public void ScaleDownPopUpTipsScreen()
	{
		GUIManager.Instance.gameState="GamePlayScreen";
		TweenScale.Begin(this.gameObject,0.5f,Vector3.zero);
	}

    /// <summary>
    /// At scale 0 it also zeroes the slider and returns the thumb to x = -256; at 1 or more only
    /// the thumb moves; in between nothing happens.
    /// </summary>
    public void ShackPopUpCreatTable()
    {
        if (transform.localScale.x == 0)
        {
			slide.GetComponent<UISlider>().value=0f;
			thumb.transform.localPosition=new Vector3(-256f,0f,0f);
			this.gameObject.SetActive(false);
        }

		if(transform.localScale.x >= 1)
		{
			thumb.transform.localPosition=new Vector3(-256f,0f,0f);
		}
    }

	public void ScalePopUp()
	{

		if (transform.localScale.x == 0)
		{
			this.gameObject.SetActive(false);
		}
	}

}
