/*
 * States reported by GetBankOrderStatus; with no explicit values, Undefined is zero and so is the
 * value of an unset field.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public enum BankOrderStatus
	{
		[EnumMember]
		Undefined,
		[EnumMember]
		Received,
		[EnumMember]
		Submitted,
		[EnumMember]
		Confirmed,
		[EnumMember]
		Rejected,
		[EnumMember]
		Authorized,
		[EnumMember]
		Deleted,
		[EnumMember]
		ConversionFailed,
		[EnumMember]
		SendToBankFailed
	}
}
