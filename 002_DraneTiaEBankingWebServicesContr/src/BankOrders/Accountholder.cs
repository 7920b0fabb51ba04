/*
 * Ordering party for SubmitPaymentOrder: name, account, BIC and an Address;
 * DirectDebitAccountholder extends it for direct debits.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class Accountholder
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string BicCode { get; set; }
		[DataMember]
		public Address Address { get; set; }
	}
}
