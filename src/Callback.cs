/*
 * Receives App42 call results and keeps the text of the latest success or exception in one static
 * string, overwriting any earlier one.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
	
public class Callback : App42CallBack
{
	public static string response = string.Empty;
	public void OnSuccess(object obj)
	{
		Callback.response = obj.ToString();
	}
	public void OnException(System.Exception ex)
	{
		UnityEngine.Debug.Log("EDITEOR---"+ex.ToString());
		Callback.response = ex.ToString(); 
	}
}
