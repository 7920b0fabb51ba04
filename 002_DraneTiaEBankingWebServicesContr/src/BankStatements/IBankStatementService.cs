/*
 * WCF contract for reading statements: list statement ids for an account and date range, fetch one
 * by id, check an account and list a license's accounts. Every operation declares ServiceException
 * as its fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements
{
	[ServiceContract(
		Name = "BankStatementService",
		Namespace = ContractNamespaces.BankStatements,
		SessionMode = SessionMode.Allowed
		)]
	public interface IBankStatementService
	{
		/// <summary>
		/// Unlike GetBankStatement, this and IsAccountValid take the account number before the
		/// license, so keep argument order in mind.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		IEnumerable<BankStatementIdentifier> GetStatementIds(string accountNumber, string license, DateTime fromDate, DateTime toDate);

		[OperationContract, FaultContract(typeof(ServiceException))]
		BankStatement GetBankStatement(string license, BankStatementIdentifier identifier);

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		bool IsAccountValid(string accountNumber, string license);

		[OperationContract, FaultContract(typeof(ServiceException))]
		IEnumerable<string> GetBankAccountNumbers(string license);
	}
}
