/*
 * WCF contract to authenticate with a license and password and to activate a license, returning
 * bytes; both declare ServiceException as fault detail.
 */
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Registration
{
	[ServiceContract(
		Name = "RegistrationService",
		Namespace = ContractNamespaces.Registration,
		SessionMode = SessionMode.Allowed
		)]
	public interface IRegistrationService
	{
		[OperationContract, FaultContract(typeof(ServiceException))]
		void Authenticate(string license, string password);

		[OperationContract, FaultContract(typeof(ServiceException))]
		byte[] ActivateLicense(string license);
	}
}
