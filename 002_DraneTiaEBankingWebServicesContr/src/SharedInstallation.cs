/*
 * Serializable shared installation record returned by GetMatchingInstallations: Guid id,
 * subscription number, company description and whether a client identity exists.
 */
using System;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01
{
	[Serializable]
	[DataContract(Namespace = ContractNamespaces.SharedInstallation)]
	public sealed class SharedInstallation
	{
		[DataMember]
		public Guid Id { get; set; }
		[DataMember]
		public string SubscriptionNumber { get; set; }
		[DataMember]
		public string CompanyDescription { get; set; }
		[DataMember]
		public bool HasClientIdentity { get; set; }
	}
}
