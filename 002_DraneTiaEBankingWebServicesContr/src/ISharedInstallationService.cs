/*
 * WCF contract that creates a binary identity for a shared installation from its Guid and finds
 * installations matching a string; both operations declare ServiceException as their fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01
{
	[ServiceContract(
		Name = "SharedInstallationService",
		Namespace = ContractNamespaces.SharedInstallation,
		SessionMode = SessionMode.Allowed
		)]
	public interface ISharedInstallationService
	{
		[OperationContract, FaultContract(typeof(ServiceException))]
		byte[] CreateSharedInstallationIdentity(Guid sharedInstallationId);

		[OperationContract, FaultContract(typeof(ServiceException))]
		IEnumerable<SharedInstallation> GetMatchingInstallations(string match);
	}
}
