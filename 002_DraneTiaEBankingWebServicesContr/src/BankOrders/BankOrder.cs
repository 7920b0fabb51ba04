/*
 * Base data contract for PaymentOrder and DirectDebit with batch-level settings: national or
 * international type, processing date, an identifier of the kind GetBankOrderStatus takes, and
 * batch description options.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class BankOrder
	{
		[DataMember]
		public BankOrderType BankOrderType { get; set; }
		[DataMember]
		public DateTime ProcessingDate { get; set; }
		[DataMember]
		public string BankOrderIdentifier { get; set; }
		[DataMember]
		public string FixedBatchDescription { get; set; }
		[DataMember]
		public bool ReturnOnlyTotalBatchAmountOnStatement { get; set; }
	}
}
