/*
 * Request and reply shapes for charge operations: create, credit card, installments, split, fetch,
 * list, update, restore, refund, payment codes and cash receipt. Newtonsoft writes each request
 * under the JSON names in its attributes and, by default, writes unset reference fields as null.
 * Each reply reads only the fields it declares. Customer, BillingType, Value and DueDate are
 * repeated in several classes rather than shared, so a wire name change has to be made in each
 * class. PaymentCreateRequest derives from the generic BaseAsaasRequest with its own interface,
 * while the other requests use the plain BaseAsaasRequest or no base.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CYBEREL.DomainService.Payments.Asaas
{
    /// <summary>
    /// Charge to create for a customer; it is posted as its own body.
    /// </summary>
    public class PaymentCreateRequest : BaseAsaasRequest<IPaymentCreateRequest>, IPaymentCreateRequest
    {
        /// <summary>
        /// Gateway customer id as text, not a local key.
        /// </summary>
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// A DateTime is written with a time part, for example T00:00:00, unless the serializer
        /// settings format it otherwise.
        /// </summary>
        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// With default settings, a null Description is sent as null rather than left out.
        /// </summary>
        [JsonProperty("description")]
        public string? Description { get; set; }

        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        /// <summary>
        /// Nullable, so a single charge can leave both installment fields null.
        /// </summary>
        [JsonProperty("installmentCount")]
        public int? InstallmentCount { get; set; }

        [JsonProperty("installmentValue")]
        public decimal? InstallmentValue { get; set; }

        /// <summary>
        /// A nullable bool lets "not set" (null) differ from an explicit false.
        /// </summary>
        [JsonProperty("postalService")]
        public bool? PostalService { get; set; }

        /// <summary>
        /// Discount, Interest and Fine default to null, unlike on AsaasSubscription, so they go out
        /// as null unless a caller fills them.
        /// </summary>
        [JsonProperty("discount")]
        public PaymentCreateDiscountRequest Discount { get; set; }

        [JsonProperty("interest")]
        public PaymentCreateInterestRequest Interest { get; set; }

        [JsonProperty("fine")]
        public PaymentCreateFineRequest Fine { get; set; }

        /// <summary>
        /// The list starts null, so a caller must create it before adding shares.
        /// </summary>
        [JsonProperty("split")]
        public List<PaymentCreateSplitRequest> Split { get; set; }
    }

    /// <summary>
    /// Same three fields as AsaasDiscount, so a stored discount maps straight onto this block.
    /// </summary>
    public class PaymentCreateDiscountRequest
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("dueDateLimitDays")]
        public int DueDateLimitDays { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Interest and fine send only a value. AsaasInterest and AsaasFine also carry a Type.
    /// </summary>
    public class PaymentCreateInterestRequest
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class PaymentCreateFineRequest
    {
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Share of the charge paid to a wallet, as a fixed value or a percentage.
    /// </summary>
    public class PaymentCreateSplitRequest
    {
        /// <summary>
        /// Both amounts are nullable. The caller decides which one to fill, and a null one is
        /// written as null.
        /// </summary>
        [JsonProperty("walletId")]
        public string WalletId { get; set; }

        [JsonProperty("fixedValue")]
        public decimal? FixedValue { get; set; }

        [JsonProperty("percentualValue")]
        public decimal? PercentualValue { get; set; }
    }

    /// <summary>
    /// Reads only id and status from the create reply.
    /// </summary>
    public class PaymentCreateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Charge paid by a credit card already tokenized.
    /// </summary>
    public class PaymentCreditCardRequest : BaseAsaasRequest
    {
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// A token for a card stored earlier. No card number travels in this body.
        /// </summary>
        [JsonProperty("creditCardToken")]
        public string CreditCardToken { get; set; }
    }

    public class PaymentCreditCardResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Charge split into installments.
    /// </summary>
    public class PaymentInstallmentRequest : BaseAsaasRequest
    {
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Non-nullable here, unlike on PaymentCreateRequest, so both fields are always sent, as 0
        /// if unset.
        /// </summary>
        [JsonProperty("installmentCount")]
        public int InstallmentCount { get; set; }

        [JsonProperty("installmentValue")]
        public decimal InstallmentValue { get; set; }
    }

    public class PaymentInstallmentResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The installment id comes back as text next to the charge id.
        /// </summary>
        [JsonProperty("installment")]
        public string Installment { get; set; }
    }

    /// <summary>
    /// Charge, or the update of one, shared among wallets.
    /// </summary>
    public class PaymentSplitRequest : BaseAsaasRequest
    {
        [JsonProperty("customer")]
        public string Customer { get; set; }

        [JsonProperty("billingType")]
        public string BillingType { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Reuses PaymentCreateSplitRequest, so split items have the same shape as in a plain
        /// create.
        /// </summary>
        [JsonProperty("split")]
        public List<PaymentCreateSplitRequest> Split { get; set; }
    }

    public class PaymentSplitResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// A charge as the gateway holds it; PaymentDate is the gateway's text, empty while unpaid.
    /// </summary>
    public class PaymentSingleChargeResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// A string, not DateTime, so the caller parses it and must handle the empty value of an
        /// unpaid charge.
        /// </summary>
        [JsonProperty("paymentDate")]
        public string PaymentDate { get; set; }

        [JsonProperty("anticipated")]
        public bool Anticipated { get; set; }

        [JsonProperty("bankSlipUrl")]
        public string BankSlipUrl { get; set; }

        [JsonProperty("invoiceNumber")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("invoiceUrl")]
        public string InvoiceUrl { get; set; }

        /// <summary>
        /// Non-nullable bools, so a missing field reads as false.
        /// </summary>
        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }

    /// <summary>
    /// Filters to list charges.
    /// </summary>
    public class PaymentListRequest : GetListRequest
    {
        /// <summary>
        /// The only filter added to the paging fields.
        /// </summary>
        [JsonProperty("customer")]
        public string Customer { get; set; }
    }

    public class PaymentUpdateResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Deleted carries the charge's deleted flag as returned by the restore call.
    /// </summary>
    public class PaymentRestaureResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("deleted")]
        public bool Deleted { get; set; }
    }

    /// <summary>
    /// Refund of a charge; a null Value refunds it whole.
    /// </summary>
    public class PaymentReverseRequest
    {
        /// <summary>
        /// A decimal?, so "refund all" is a null rather than 0. A 0 would be sent as the number 0.
        /// </summary>
        [JsonProperty("value")]
        public decimal? Value { get; set; }
    }

    public class PaymentReverseResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// How a charge is paid: the PIX payload, or the bank slip's line and bar code.
    /// </summary>
    public class PaymentIdentificationFieldResponse
    {
        /// <summary>
        /// A field the reply lacks stays null, so callers check which of the three came back.
        /// </summary>
        [JsonProperty("payload")]
        public string Payload { get; set; }

        [JsonProperty("identificationField")]
        public string IdentificationField { get; set; }

        [JsonProperty("barCode")]
        public string BarCode { get; set; }
    }

    public class PaymentReceiveInCashRequest
    {
        /// <summary>
        /// Non-nullable, so an unset date is sent as DateTime.MinValue (0001-01-01T00:00:00).
        /// </summary>
        [JsonProperty("paymentDate")]
        public DateTime PaymentDate { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is sent as 0.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }

    public class PaymentReceiveInCashResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
