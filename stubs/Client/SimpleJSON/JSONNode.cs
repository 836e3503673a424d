// Stand-in for SimpleJSON, the small JSON library the AppWarp SDK ships in
// com.shephertz.app42.gaming.multiplayer.client.SimpleJSON: JSONNode, JSONClass and JSON.Parse.
// One node family; Newtonsoft.Json does the parsing and printing. A missing key (or index) gives a
// node that compares equal to null, casts to a null string and reads AsInt as 0.
// Global.cs exposes the same types under the global SimpleJSON namespace.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.gaming.multiplayer.client.SimpleJSON
{
	public class JSONNode
	{
		// What a missing key or index (and a JSON null) reads as.
		internal static readonly JSONNode Missing = new JSONNode();

		public virtual JSONNode this[string key]
		{
			get { return Missing; }
			set { }
		}

		public virtual JSONNode this[int index]
		{
			get { return Missing; }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		// The value as text; null for a missing node, an object or an array.
		public virtual string Value
		{
			get { return null; }
		}

		public int AsInt
		{
			get
			{
				int number;
				int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
				return number;
			}
		}

		internal virtual JToken ToToken()
		{
			return JValue.CreateNull();
		}

		// JSON text.
		public override string ToString()
		{
			return ToToken().ToString(Formatting.None);
		}

		public static implicit operator JSONNode(string text)
		{
			return text is null ? Missing : new JSONData(new JValue(text));
		}

		public static implicit operator string(JSONNode node)
		{
			return node is null ? null : node.Value;
		}

		// A missing node equals null; a node equals a string holding its value.
		public static bool operator ==(JSONNode node, object other)
		{
			if(other is null)
			{
				return node is null || ReferenceEquals(node, Missing);
			}
			if(node is null)
			{
				return ReferenceEquals(other, Missing);
			}
			if(other is string)
			{
				return node.Value == (string)other;
			}
			return ReferenceEquals(node, other);
		}

		public static bool operator !=(JSONNode node, object other)
		{
			return !(node == other);
		}

		public override bool Equals(object other)
		{
			return this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal static JSONNode FromToken(JToken token)
		{
			switch(token.Type)
			{
			case JTokenType.Object:
				JSONClass node = new JSONClass();
				foreach(JProperty property in ((JObject)token).Properties())
				{
					node[property.Name] = FromToken(property.Value);
				}
				return node;
			case JTokenType.Array:
				JSONArray array = new JSONArray();
				foreach(JToken item in (JArray)token)
				{
					array.items.Add(FromToken(item));
				}
				return array;
			case JTokenType.Null:
			case JTokenType.Undefined:
				return Missing;
			default:
				return new JSONData((JValue)token);
			}
		}
	}

	// A JSON object.
	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> members = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return members.TryGetValue(key, out node) ? node : Missing;
			}
			set { members[key] = value is null ? Missing : value; }
		}

		internal override JToken ToToken()
		{
			JObject result = new JObject();
			foreach(KeyValuePair<string, JSONNode> member in members)
			{
				result[member.Key] = member.Value.ToToken();
			}
			return result;
		}
	}

	// A JSON array.
	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : Missing; }
		}

		public override int Count
		{
			get { return items.Count; }
		}
	}

	// A string, number or boolean.
	public class JSONData : JSONNode
	{
		readonly JValue value;

		internal JSONData(JValue value)
		{
			this.value = value;
		}

		public override string Value
		{
			get
			{
				if(value.Type == JTokenType.String)
				{
					return (string)value.Value;
				}
				return value.ToString(Formatting.None);
			}
		}

		internal override JToken ToToken()
		{
			return value;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			JsonTextReader reader = new JsonTextReader(new StringReader(text));
			reader.DateParseHandling = DateParseHandling.None;
			return JSONNode.FromToken(JToken.ReadFrom(reader));
		}
	}
}
