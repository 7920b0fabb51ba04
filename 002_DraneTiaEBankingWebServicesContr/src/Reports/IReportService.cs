/*
 * WCF report contract; GetActiveBankAccounts takes a license, a reference date and a start-after
 * key, and faults with ServiceException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Reports
{
	[ServiceContract(
		Name = "ReportService",
		Namespace = ContractNamespaces.Reports,
		SessionMode = SessionMode.Allowed
		)]
	public interface IReportService
	{
		[OperationContract, FaultContract(typeof(ServiceException))]
		IEnumerable<ActiveBankAccountsReportElement> GetActiveBankAccounts(string license, DateTime referenceDate, string startAfterKey);
	}
}
