// Stand-in for the App42 SDK's JSON storage service and its Storage result.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class StorageService
	{
		// OnSuccess gets a Storage holding the new document.
		public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
		{
			App42Http.Post("/storage/insert", new JObject { ["db"] = dbName, ["collection"] = collectionName, ["json"] = json }, Storage.Parse, callBack);
		}

		// OnSuccess gets a Storage with the documents whose top-level key has that value (possibly none).
		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
		{
			App42Http.Post("/storage/findByKeyValue", new JObject { ["db"] = dbName, ["collection"] = collectionName, ["key"] = key, ["value"] = value }, Storage.Parse, callBack);
		}

		// OnSuccess gets an App42Response; OnException an App42NotFoundException for an unknown id.
		public void DeleteDocumentById(string dbName, string collectionName, string docId, App42CallBack callBack)
		{
			App42Http.Post("/storage/delete", new JObject { ["db"] = dbName, ["collection"] = collectionName, ["docId"] = docId }, (json, text) => new App42Response(text), callBack);
		}
	}

	public class Storage : App42Response
	{
		readonly IList<JSONDocument> jsonDocList;

		Storage(string text, IList<JSONDocument> jsonDocList) : base(text)
		{
			this.jsonDocList = jsonDocList;
		}

		internal static object Parse(JObject json, string text)
		{
			return new Storage(text, json["documents"].Select(d => new JSONDocument((string)d["docId"], (string)d["json"])).ToList());
		}

		public IList<JSONDocument> GetJsonDocList()
		{
			return jsonDocList;
		}
	}

	public class JSONDocument
	{
		readonly string docId, jsonDoc;

		internal JSONDocument(string docId, string jsonDoc)
		{
			this.docId = docId;
			this.jsonDoc = jsonDoc;
		}

		public string GetDocId()
		{
			return docId;
		}

		// The document's JSON text, as it was inserted.
		public string GetJsonDoc()
		{
			return jsonDoc;
		}
	}
}
