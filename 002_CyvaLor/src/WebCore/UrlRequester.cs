using System.Threading.Tasks;
using System;
using System.Threading;
using CyvaLor.Common;

namespace CyvaLor.WebCore
{
	/// <summary>
	/// A base class for requesters that perform a query against a url and return its result.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class UrlRequester<T>
	{
		/// <summary>
		/// Implementations read Url and CancellationToken from the instance, so both must be set
		/// before calling.
		/// </summary>
		public abstract Task<T> performQuery();

		public Uri Url
		{
			get;
			set;
		}

		public CancellationToken CancellationToken
		{
			get;
			set;
		}

		/// <summary>
		/// Sets the url and performs a query against it
		/// </summary>
		/// <param name="url"></param>
		public Task<T> performQuery(Uri url)
		{
			// Overwrites Url for the whole instance, so later calls to the parameterless overload
			// reuse this address.
			this.Url = url;
			return this.performQuery();
		}
	}
}
