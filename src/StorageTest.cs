/*
 * Keeps invitations as JSON documents in one App42 storage collection: a sender inserts one, and
 * the receiver finds those whose ReceiverId is its Facebook id. Awake must run before either call,
 * since it sets Instance and builds the storage service. FetchCallBack hands each found document
 * to MultiPlayerController, then deletes it.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

// Invitations between players, kept as JSON documents in App42 storage until the receiver fetches them.
public class StorageTest : MonoBehaviour {
	public static StorageTest Instance;
	
	const string dbName			= "TEENPATTI";
	const string collectionName	= "Invitations";
	
	StorageService storageService;
	
	void Awake()
	{
		Instance = this;
		AssemblyCSharp.Constant cons = new AssemblyCSharp.Constant();
		storageService = new ServiceAPI(cons.apiKey,cons.secretKey).BuildStorageService();
	}
	
	public void StorSingleChallengeToDB(string json)
	{
		storageService.InsertJSONDocument(dbName,collectionName,json,new Callback());
	}
	
	// Moves my invitations from storage into PlayerPrefs, then lays the invitation list out.
	public void FetchDataFromDB()
	{
		storageService.FindDocumentByKeyValue(dbName,collectionName,"ReceiverId",FBHandler.Instance.fbUserId,new FetchCallBack());
	}
	
	class FetchCallBack : App42CallBack
	{
		public void OnSuccess(object response)
		{
			foreach(JSONDocument doc in ((Storage)response).GetJsonDocList())
			{
				MultiPlayerController.Instance.StoreReceivedInvitationInPlayerPref(doc.GetJsonDoc());
				// Deleted right after storing, with no callback, so a later fetch does not bring
				// the same invitation again.
				Instance.storageService.DeleteDocumentById(dbName,collectionName,doc.GetDocId(),null);
			}
			MultiPlayerController.Instance.DisplyReceivedInvitation();
		}
		
		public void OnException(Exception ex)
		{
			Debug.Log("FetchDataFromDB\t"+ex);
			// The list is laid out on failure too.
			MultiPlayerController.Instance.DisplyReceivedInvitation();
		}
	}
}
