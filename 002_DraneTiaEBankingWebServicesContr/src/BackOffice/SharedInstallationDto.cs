/*
 * Back-office shared installation record, sent as values of the dictionary passed to
 * UpdateSharedInstallations.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice
{
	[DataContract(Namespace = ContractNamespaces.BackOffice)]
	public class SharedInstallationDto
	{
		[DataMember]
		public string SubscriptionNumber { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public bool InstallationActive { get; set; }
	}
}
