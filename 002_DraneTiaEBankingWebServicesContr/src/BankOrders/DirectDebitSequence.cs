/*
 * Position of a collection within a mandate's series; Once is zero and so the default.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public enum DirectDebitSequence
	{
		[EnumMember]
		Once,
		[EnumMember]
		FirstInSequence,
		[EnumMember]
		ContinuingSequence,
		[EnumMember]
		LastInSequence
	}
}
