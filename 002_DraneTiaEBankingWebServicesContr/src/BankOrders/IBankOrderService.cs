/*
 * WCF contract for submitting payment orders and direct debits and querying their status. Every
 * operation takes the license string first and declares ServiceException as its fault detail;
 * GetAvailableAccountOptions reports per account whether payments or direct debits may be
 * submitted.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[ServiceContract(
		Name = "BankOrderService",
		Namespace = ContractNamespaces.BankOrders,
		SessionMode = SessionMode.Allowed
		)]
	public interface IBankOrderService
	{
		[OperationContract, FaultContract(typeof(ServiceException))]
		IEnumerable<BankAccountOptions> GetAvailableAccountOptions(string license);

		[OperationContract, FaultContract(typeof(ServiceException))]
		void SubmitPaymentOrder(string license, Accountholder accountholder, PaymentOrder paymentOrder);

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		void SubmitDirectDebit(string license, DirectDebitAccountholder accountholder, DirectDebit directDebit);

		[OperationContract, FaultContract(typeof(ServiceException))]
		BankOrderStatus GetBankOrderStatus(string license, string bankOrderIdentifier);
	}
}
