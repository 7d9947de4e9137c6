/*
 * Holds the Json.NET data shapes for service config, promo data and app entries, plus a contract
 * resolver that renames each member's JSON name through ServiceUtils.UnderscoreWordsToPascalCase.
 * App is the element type that Native.CheckAppsAvailability sends to the device plugin and reads
 * back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace MelreDor {
	public class PascalCasePropertyNameContractResolver : DefaultContractResolver {
		/// <summary>
		/// Passing true lets instances share Json.NET's cached contract metadata.
		/// </summary>
		public PascalCasePropertyNameContractResolver() : base(true){}

		protected override string ResolvePropertyName(string propertyName) {
			return ServiceUtils.UnderscoreWordsToPascalCase(propertyName);
		}
	}

	public class ServiceConfigData {
		public List<App> Apps { get; set; }
		public ServiceConfigData() {}
	}
	public class ServicePromoData {
		public string ImageUrl { get; set; }
		public string PageUrl { get; set; }
		public string CampaignId { get; set; }
		public string CampaignName { get; set; }
		public string PromoId { get; set; }
		public ServicePromoData() {}
	}

	public class App {
		public string BundleId;
		public string Name;
		public bool Installed;
		public string UrlScheme;
		public string CompanyName;
	}
}
