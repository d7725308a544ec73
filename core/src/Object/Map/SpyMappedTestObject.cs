using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Object.Map
{
	/// <summary>
	/// A test object as the script names it: recognition properties that find it again among
	/// the proxies of the running application, under an anchor or from the top level.
	/// </summary>
	public class SpyMappedTestObject
	{
		private string name;
		private Hashtable recognitionProperties;

		public SpyMappedTestObject(string name, Hashtable recognitionProperties)
		{
			this.name = name;
			this.recognitionProperties = recognitionProperties;
		}

		public string GetName()
		{
			return name;
		}

		/// <summary>
		/// The best-scoring proxy below the anchor (or below the top level without one). Each
		/// recognition property that differs costs the weight the candidate's proxy gives it; the
		/// candidate that costs least wins, if it costs less than half of all the weights.
		/// </summary>
		public ProxyTestObject Find(TestObject anchor)
		{
			ArrayList candidates = new ArrayList();
			if (anchor != null)
				AddDescendants(anchor.GetReference().GetProxy(), candidates);
			else
				foreach (ProxyTestObject topLevel in TestContext.GetRunningTestContext().GetTopLevelProxies())
				{
					candidates.Add(topLevel);
					AddDescendants(topLevel, candidates);
				}
			ProxyTestObject best = null;
			int bestCost = int.MaxValue;
			foreach (ProxyTestObject candidate in candidates)
			{
				Hashtable actual = candidate.GetRecognitionProperties();
				int cost = 0, total = 0;
				foreach (DictionaryEntry property in recognitionProperties)
				{
					int weight = candidate.GetRecognitionPropertyWeight((string)property.Key);
					total += weight;
					if (!Equals(Convert.ToString(property.Value), Convert.ToString(actual[property.Key])))
						cost += weight;
				}
				if (cost * 2 < total && cost < bestCost)
				{
					best = candidate;
					bestCost = cost;
				}
			}
			if (best == null)
				throw new ObjectNotFoundException(name);
			return best;
		}

		private static void AddDescendants(ProxyTestObject parent, ArrayList descendants)
		{
			foreach (ProxyTestObject child in parent.GetChildren())
			{
				descendants.Add(child);
				AddDescendants(child, descendants);
			}
		}
	}
}
