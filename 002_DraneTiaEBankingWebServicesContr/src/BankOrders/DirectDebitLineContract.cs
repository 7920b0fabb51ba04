/*
 * Mandate data for one direct debit line: mandate id, position in a sequence, and authorization
 * date, which is default(DateTime) if unset.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class DirectDebitLineContract
	{
		[DataMember]
		public string MandateId { get; set; }
		[DataMember]
		public DirectDebitSequence Sequence { get; set; }
		[DataMember]
		public DateTime DateOfAuthorization { get; set; }
	}
}
