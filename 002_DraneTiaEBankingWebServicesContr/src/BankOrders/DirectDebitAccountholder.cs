/*
 * Accountholder for SubmitDirectDebit, adding a creditor identifier.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class DirectDebitAccountholder : Accountholder
	{
		[DataMember]
		public string CreditorId { get; set; }
	}
}
