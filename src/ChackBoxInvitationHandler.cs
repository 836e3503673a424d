/*
 * Forwards each change of the attached toggle to MultiPlayerController as this object's name and
 * its new on or off state.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/Toggled Objects")]
[ExecuteInEditMode]
public class ChackBoxInvitationHandler : MonoBehaviour{
	
	public  List<GameObject> activate;
	public  List<GameObject> deactivate;
	
	void Awake()
	{
		// Hooked up in Awake, which also runs in the editor because of ExecuteInEditMode.
		UIToggle chakBox = GetComponent<UIToggle>();
		EventDelegate.Add(chakBox.onChange, Temp);
	}
	 
	
	public void Temp()
	{
		bool state = UIToggle.current.value;
		
		if(state)
		{
			MultiPlayerController.Instance.UpdateChackBoxListForInvitation(this.transform.name,true);
		}
		if(!state)
		{
			MultiPlayerController.Instance.UpdateChackBoxListForInvitation(this.transform.name,false);
		}
	}
	
	
}
