/*
 * One entry from GetAvailableAccountOptions: an account number and whether payments and direct
 * debits may be submitted for it.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class BankAccountOptions
	{
		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public bool CanSubmitPayments { get; set; }
		[DataMember]
		public bool CanSubmitDirectDebit { get; set; }
	}
}
