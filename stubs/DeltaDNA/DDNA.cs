// Stand-in for the DeltaDNA analytics package: RecordEvent keeps each event with its parameters and
// prints it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DeltaDNA
{
	public class DDNA
	{
		static readonly DDNA instance = new DDNA();
		internal readonly List<KeyValuePair<string, EventBuilder>> events = new List<KeyValuePair<string, EventBuilder>>();

		public static DDNA Instance { get { return instance; } }

		public void RecordEvent(string eventName, EventBuilder eventParams)
		{
			// The real SDK queues recorded events for upload to the analytics service; this stub
			// sends nothing and only keeps them in events for the life of the process.
			events.Add(new KeyValuePair<string, EventBuilder>(eventName, eventParams));
			Debug.Log("DeltaDNA event " + eventName + " " + eventParams);
		}
	}

	public class EventBuilder
	{
		readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();

		public EventBuilder AddParam(string key, object value)
		{
			parameters.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}

		public override string ToString() { return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}"; }
	}

	public class ProductBuilder
	{
		readonly List<string> products = new List<string>();

		public ProductBuilder AddItem(string name, string type, int amount) { return Add("item " + name + " (" + type + ") x" + amount); }
		public ProductBuilder AddVirtualCurrency(string name, string type, int amount) { return Add("virtualCurrency " + name + " (" + type + ") " + amount); }
		public ProductBuilder AddRealCurrency(string currencyType, int amount) { return Add("realCurrency " + currencyType + " " + amount); }

		ProductBuilder Add(string product)
		{
			products.Add(product);
			return this;
		}

		public override string ToString() { return "[" + string.Join("; ", products) + "]"; }
	}
}

namespace DeltaDNA.Messaging
{
	public class PopupEventArgs : System.EventArgs { }
}
