/*
 * Filter and paging shapes for listing subscriptions. The request extends GetListRequest with
 * customer, billing type, include-deleted and external-reference filters. The response wraps a
 * page of summary items along with paging counters. The items carry no discount, fine or interest
 * blocks.
 */
using System;
using System.Collections.Generic;

namespace CYBEREL.DomainService.Payments.Asaas
{
	public class SubscriptionListRequest : GetListRequest
	{
		[Newtonsoft.Json.JsonProperty("customer")]
		public string Customer { get; set; }

		[Newtonsoft.Json.JsonProperty("billingType")]
		public string BillingType { get; set; }


		/// <summary>
		/// IncludeDeleted is a plain bool, so it is false unless set. Under default settings it is
		/// written as false rather than left out.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("includeDeleted")]
		public bool IncludeDeleted { get; set; }

		[Newtonsoft.Json.JsonProperty("externalReference")]
		public string ExternalReference { get; set; }
	}

	public class SubscriptionListResponse
	{
		[Newtonsoft.Json.JsonProperty("object")]
		public string Object { get; set; }

		/// <summary>
		/// HasMore, TotalCount, Limit and Offset describe the page, and each defaults to false or 0
		/// when its key is absent.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("hasMore")]
		public bool HasMore { get; set; }

		[Newtonsoft.Json.JsonProperty("totalCount")]
		public int TotalCount { get; set; }

		[Newtonsoft.Json.JsonProperty("limit")]
		public int Limit { get; set; }

		[Newtonsoft.Json.JsonProperty("offset")]
		public int Offset { get; set; }

		/// <summary>
		/// Data is null when the data key is missing, so check it before iterating.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("data")]
		public List<SubscriptionListDataResponse> Data { get; set; }
	}

	public class SubscriptionListDiscountResponse
	{
		[Newtonsoft.Json.JsonProperty("value")]
		public decimal Value { get; set; }

		[Newtonsoft.Json.JsonProperty("dueDateLimitDays")]
		public int DueDateLimitDays { get; set; }
	}

	public class SubscriptionListDataResponse
	{
		[Newtonsoft.Json.JsonProperty("object")]
		public string Object { get; set; }

		[Newtonsoft.Json.JsonProperty("id")]
		public string Id { get; set; }

		/// <summary>
		/// DateCreated and NextDueDate stay strings, so callers must parse them if they need dates.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dateCreated")]
		public string DateCreated { get; set; }

		[Newtonsoft.Json.JsonProperty("customer")]
		public string Customer { get; set; }

		[Newtonsoft.Json.JsonProperty("paymentLink")]
		public string PaymentLink { get; set; }

		[Newtonsoft.Json.JsonProperty("billingType")]
		public string BillingType { get; set; }

		[Newtonsoft.Json.JsonProperty("cycle")]
		public string Cycle { get; set; }

		[Newtonsoft.Json.JsonProperty("value")]
		public decimal Value { get; set; }

		[Newtonsoft.Json.JsonProperty("nextDueDate")]
		public string NextDueDate { get; set; }

		[Newtonsoft.Json.JsonProperty("description")]
		public string Description { get; set; }

		[Newtonsoft.Json.JsonProperty("status")]
		public string Status { get; set; }

		[Newtonsoft.Json.JsonProperty("deleted")]
		public bool Deleted { get; set; }
	}
}
