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
	public class SpyMappedTestObject : IMappedTestObject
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

		public ICollection GetPropertyNames()
		{
			return recognitionProperties.Keys;
		}

		public object GetProperty(string propertyName)
		{
			return recognitionProperties[propertyName];
		}

		public bool HasProperty(string propertyName)
		{
			return recognitionProperties.Contains(propertyName);
		}

		/// <summary>
		/// The object a domain that finds its own objects finds for the path of mapped objects
		/// down to this one (a domain that can't search it, as when its host is missing here or the
		/// path is of another domain's objects, finds none); otherwise the best-scoring proxy of the object map below the anchor (or of the top-level objects
		/// and the map below them). Each recognition property that differs costs the weight the
		/// candidate's proxy gives it; the candidate that costs least wins, if it costs less than
		/// half of all the weights. Each part of the map is searched on its own channel.
		/// </summary>
		public ProxyTestObject Find(TestObject anchor, ArrayList path)
		{
			foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
			{
				FindResult result;
				try
				{
					result = domain.Find((IMappedTestObject[])path.ToArray(typeof(IMappedTestObject)));
				}
				catch (Exception)
				{
					continue;
				}
				if (result != null && result.GetCode() == FindResult.FOUND)
					return result.GetMatches()[0];
			}
			ArrayList roots = new ArrayList();
			if (anchor != null)
				roots.Add(anchor.GetReference().GetProxy());
			else
				roots.AddRange(TestContext.GetRunningTestContext().GetTopLevelProxies());
			Candidate best = null;
			foreach (ProxyTestObject root in roots)
			{
				Candidate candidate = (Candidate)root.GetChannel().Send(new SearchRunnable(this, root, anchor == null));
				if (candidate != null && (best == null || candidate.cost < best.cost))
					best = candidate;
			}
			if (best == null)
				throw new ObjectNotFoundException(name);
			return best.proxy;
		}

		/// <summary>
		/// What the candidate's differing recognition properties weigh, or int.MaxValue when they
		/// weigh half or more, or when its domain has no weight for one of them (an object of
		/// another domain).
		/// </summary>
		private int Cost(ProxyTestObject candidate)
		{
			int cost = 0, total = 0;
			try
			{
				Hashtable actual = candidate.GetRecognitionProperties();
				foreach (DictionaryEntry property in recognitionProperties)
				{
					int weight = candidate.GetRecognitionPropertyWeight((string)property.Key);
					total += weight;
					if (Convert.ToString(property.Value) != Convert.ToString(actual[property.Key]))
						cost += weight;
				}
			}
			catch (RationalTestException)
			{
				return int.MaxValue;
			}
			return cost * 2 < total ? cost : int.MaxValue;
		}

		private class Candidate
		{
			public ProxyTestObject proxy;
			public int cost;
		}

		/// <summary>
		/// The best candidate among a root (when it counts) and its mappable descendants.
		/// </summary>
		private class SearchRunnable : ChannelRunnable
		{
			private SpyMappedTestObject mappedObject;
			private ProxyTestObject root;
			private bool includeRoot;
			private Candidate best;

			public SearchRunnable(SpyMappedTestObject mappedObject, ProxyTestObject root, bool includeRoot)
			{
				this.mappedObject = mappedObject;
				this.root = root;
				this.includeRoot = includeRoot;
			}

			public override object Send()
			{
				if (includeRoot)
					Score(root);
				Search(root);
				return best;
			}

			private void Search(ProxyTestObject parent)
			{
				ProxyTestObject[] children = parent.GetMappableChildren();
				for (int i = 0; children != null && i < children.Length; i++)
				{
					if (children[i] == null)
						continue;
					children[i] = Sys.Graphical.DescribedObject.FindInDomains(children[i]);
					Score(children[i]);
					Search(children[i]);
				}
			}

			private void Score(ProxyTestObject candidate)
			{
				int cost = mappedObject.Cost(candidate);
				if (cost != int.MaxValue && (best == null || cost < best.cost))
				{
					best = new Candidate();
					best.proxy = candidate;
					best.cost = cost;
				}
			}
		}
	}
}
