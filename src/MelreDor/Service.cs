/*
 * Holds the Json.NET data shapes for service config, promo data and app entries, plus a contract
 * resolver that renames each member's JSON name through ServiceUtils.UnderscoreWordsToPascalCase.
 * App is the element type that Native.CheckAppsAvailability sends to the device plugin and reads
 * back.
 * Service keeps the promo data and the Json.NET settings that use that resolver.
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
		/// Json.NET 13 has no shared-cache constructor: each instance keeps its own contract metadata.
		/// </summary>
		public PascalCasePropertyNameContractResolver() : base(){}

		protected override string ResolvePropertyName(string propertyName) {
			return ServiceUtils.UnderscoreWordsToPascalCase(propertyName);
		}
	}

	public class Service {
		public static readonly JsonSerializerSettings CSharpToJsonSettings = new JsonSerializerSettings { ContractResolver = new PascalCasePropertyNameContractResolver() };
		public ServicePromoData PromoData { get; set; }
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
