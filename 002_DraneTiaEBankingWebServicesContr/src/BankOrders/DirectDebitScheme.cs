/*
 * Direct debit scheme choice; Regular is zero and thus the default.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public enum DirectDebitScheme
	{
		[EnumMember]
		Regular,
		[EnumMember]
		BusinessToBusiness
	}
}
