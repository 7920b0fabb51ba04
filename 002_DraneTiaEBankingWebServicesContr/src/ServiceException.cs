/*
 * Fault detail type, not an Exception; clients receive it inside FaultException<ServiceException>.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01
{
	[DataContract(Namespace = ContractNamespaces.Root)]
	public sealed class ServiceException
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string NameSpace { get; set; }
	}
}
