/*
 * Rebuilds a pod's info list so that only deserialized infos that can be turned into a units info
 * or a links info remain. Units take priority over links. A links info is made only when some link
 * has both a title and a Url, with the title falling back to the link's text. Links without an
 * absolute Url are then dropped, and map links are rewritten to a bingmaps Uri or dropped. Infos
 * of any other type, and ones that yield nothing, are discarded when the pod's Infos is replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.Info;
using CyvaLor.Core;
using CyvaLor.WebCore;

namespace CyvaLor.Deserialization
{
	public class DeserializedPodAdapter
		: IDeserializedAdapter<Pod>
	{
		public Pod Process(Pod p)
		{
			ObservableCollection<InfoBase> newinfos = new ObservableCollection<InfoBase>();

			foreach (var i in p.Infos)
			{
				var deserialinfo = i as DeserializedInfo;
				if (deserialinfo != null)
				{
					InfoBase newinfo = null;

					if (deserialinfo.Units != null)
					{
						newinfo = new UnitsInfo()
						{
							Units = deserialinfo.Units.UnitList,
							Image = deserialinfo.Units.Image
						};
					}
					else if (deserialinfo.Links != null && deserialinfo.Links.Count > 0)
					{
						bool hasUsableLink = false;
						//Check to see if links are legit
						foreach (var link in deserialinfo.Links)
						{
							if (String.IsNullOrEmpty(link.Title) && !String.IsNullOrEmpty(link.Text))
							{
								// This edits the link object in place.
								link.Title = link.Text;
							}
							if (!String.IsNullOrEmpty(link.Title) && !String.IsNullOrEmpty(link.Url))
							{
								hasUsableLink = true;
							}
						}

						if (hasUsableLink)
						{
							var linksinfo = new LinksInfo();
							// The list is shared with the deserialized info, so the rewrites and
							// removals below change that list as well.
							linksinfo.Links = deserialinfo.Links;
							linksinfo.Text = deserialinfo.Text;
							linksinfo.Image = deserialinfo.Image;

							//Transform links

							var linksToRemove = new List<Link>();

							foreach (var lnk in linksinfo.Links)
							{
								// A link without an absolute Url, such as one that failed the check
								// above, cannot be opened and is removed.
								Uri uri;
								if (!Uri.TryCreate(lnk.Url, UriKind.Absolute, out uri))
								{
									linksToRemove.Add(lnk);
								}
								else if (uri.Host == "maps.google.com")
								{
									//Example:
									/*
									https://maps.google.com/maps?sourceid=wa&q=Los%20Angeles&ll=34.06,-118.25&oe=utf8
									bingmaps:?cp=33.53992~-116.49464&sty=a
									*/
									var parameters = WebUtility.ParseQueryParameters(uri);

									string lltext = null;
									if (parameters.ContainsKey("ll") && parameters.TryGetValue("ll", out lltext))
									{
										// For ll=34.06,-118.25 the comma becomes ~, giving
										// 34.06~-118.25, which is encoded and placed after
										// bingmaps:?cp=.
										lnk.Url = "bingmaps:?cp=" + WebUtility.EncodeString(lltext.Replace(',', '~')) + "&sty=a";
									}
									else
									{
										linksToRemove.Add(lnk);
									}
								}

							}
							// Removal waits for a second loop because a list cannot be changed
							// while it is being enumerated.
							foreach (var lnk in linksToRemove)
							{
								linksinfo.Links.Remove(lnk);
							}

							if (linksinfo.Links != null && linksinfo.Links.Count > 0)
							{
								newinfo = linksinfo;
							}
							else
							{
								// When every link was removed, this info produces nothing.
								newinfo = null;
							}
						}
						
					}

					if (newinfo != null)
					{
						newinfo.Text = deserialinfo.Text;
						newinfos.Add(newinfo);
					}
				}

			}
			// Originals that were not rebuilt are lost here.
			p.Infos = newinfos;

			return p;
		}
	}
}
