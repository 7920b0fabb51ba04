/*
 * National or international order; National is zero, the default when unset.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public enum BankOrderType
	{
		[EnumMember]
		National,
		[EnumMember]
		International
	}
}
