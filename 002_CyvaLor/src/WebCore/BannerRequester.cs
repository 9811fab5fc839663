/*
 * Looks up one banner by type. It fetches the query result from the same Url and returns the first
 * banner whose Type equals BannerType. It returns null when none matches, when cancellation was
 * requested, or when any exception is thrown along the way.
 */
using System.Threading.Tasks;
using System;
using System.Threading;
using CyvaLor.Components;
using CyvaLor.Examples;
using CyvaLor.Components.Pods.Banners;
using System.Collections.Generic;

namespace CyvaLor.WebCore
{
	public class BannerRequester : UrlRequester<Banner>
	{
		public string BannerType
		{
			get;
			set;
		}

		public BannerRequester(Uri url, string type)
		{
			this.Url = url;
			this.BannerType = type;
		}

		public async override Task<Banner> performQuery()
		{
			try
			{
				var req = new QueryResultRequester(this.Url);
				QueryResult query_result = await req.performQuery();

				List<Banner> banners = query_result.Banners;
				foreach (Banner b in banners)
					if(b.Type == this.BannerType)
						return b;

				if (this.CancellationToken.IsCancellationRequested)
					return null;
			}
			catch(Exception)
			{
				// failed 
			}

			return null;
		}
	}
}
