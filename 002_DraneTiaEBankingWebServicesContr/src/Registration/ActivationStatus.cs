/*
 * Registration lifecycle state; Pending is zero, so unset fields read as Pending.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Registration
{
	[DataContract(Namespace = ContractNamespaces.Registration)]
	public enum ActivationStatus
	{
		[EnumMember]
		Pending,
		[EnumMember]
		Active,
		[EnumMember]
		Canceled
	}
}
