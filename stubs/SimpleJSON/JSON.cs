// Stand-in for SimpleJSON: JSON.Parse and a JSONNode whose indexer hands out a placeholder for a
// missing key, which joins the tree once it is given a value. Parsing and writing are handed on to
// System.Text.Json; the text it writes is ASCII (other characters are escaped).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument document = JsonDocument.Parse(aJSON))
			{
				return JSONNode.From(document.RootElement);
			}
		}
	}

	public class JSONNode
	{
		Dictionary<string, JSONNode> children;
		object value;
		JSONNode parent;
		string key;

		internal static JSONNode From(JsonElement e)
		{
			var node = new JSONNode();
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					node.children = new Dictionary<string, JSONNode>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						node.children[p.Name] = From(p.Value);
					}
					break;
				case JsonValueKind.String:
					node.value = e.GetString();
					break;
				case JsonValueKind.Number:
					node.value = e.GetDouble();
					break;
				case JsonValueKind.True:
				case JsonValueKind.False:
					node.value = e.GetBoolean();
					break;
			}
			return node;
		}

		public JSONNode this[string aKey]
		{
			get => children != null && children.TryGetValue(aKey, out JSONNode child) ? child : new JSONNode { parent = this, key = aKey };
			set
			{
				value.parent = null;
				if (children == null)
				{
					children = new Dictionary<string, JSONNode>();
					this.value = null;
				}
				children[aKey] = value;
				JoinParent();
			}
		}

		public int AsInt
		{
			get => value is double d ? (int)d : value is string s && int.TryParse(s, out int i) ? i : 0;
			set => SetValue((double)value);
		}

		public bool AsBool
		{
			get => value is bool b ? b : value is string s && bool.TryParse(s, out bool parsed) && parsed;
			set => SetValue(value);
		}

		void SetValue(object newValue)
		{
			value = newValue;
			children = null;
			JoinParent();
		}

		/// <summary>A placeholder that was given a value takes its key in its parent.</summary>
		void JoinParent()
		{
			if (parent != null)
			{
				parent[key] = this;
			}
		}

		public string ToJSON(int aIndent)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = aIndent > 0 }))
				{
					Write(writer);
				}
				return Encoding.ASCII.GetString(stream.ToArray());
			}
		}

		void Write(Utf8JsonWriter writer)
		{
			if (children != null)
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, JSONNode> child in children)
				{
					writer.WritePropertyName(child.Key);
					child.Value.Write(writer);
				}
				writer.WriteEndObject();
			}
			else if (value is double d)
			{
				writer.WriteNumberValue(d);
			}
			else if (value is bool b)
			{
				writer.WriteBooleanValue(b);
			}
			else if (value is string s)
			{
				writer.WriteStringValue(s);
			}
			else
			{
				writer.WriteNullValue();
			}
		}
	}
}
