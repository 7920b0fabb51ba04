/*
 * Base line for PaymentOrderLine and DirectDebitLine: amount with currency code, counterparty
 * account, BIC, name and Address, references and a per-line processing date.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class BankOrderLine
	{
		/// <summary>
		/// decimal keeps amounts exact in base ten, avoiding binary floating-point rounding of
		/// currency.
		/// </summary>
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public string CurrencyCode { get; set; }
		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public string BicCode { get; set; }
		[DataMember]
		public string PaymentReference { get; set; }
		[DataMember]
		public string MutationDescription { get; set; }
		[DataMember]
		public string CounterpartyName { get; set; }
		[DataMember]
		public Address CounterpartyAddress { get; set; }
		[DataMember]
		public DateTime ProcessingDate { get; set; }
	}
}
