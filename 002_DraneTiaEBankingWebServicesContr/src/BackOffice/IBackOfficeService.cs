/*
 * WCF service contract for back-office upkeep: bulk license and shared-installation updates, a
 * block-wise registration listing, and the latest statement summary per account. Every operation
 * declares ServiceException as its fault detail. SessionMode.Allowed lets a binding use sessions
 * or not.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice
{
	[ServiceContract(
		Name = "BackOfficeService",
		Namespace = ContractNamespaces.BackOffice,
		SessionMode = SessionMode.Allowed
		)]
	public interface IBackOfficeService
	{
		/// <summary>
		/// Returns a Guid of the kind UpdateLicenses and EndUpdateLicenses take, so several update
		/// calls can be tied to one batch.
		/// </summary>
		[OperationContract, FaultContract(typeof(ServiceException))]
		Guid BeginUpdateLicenses();

		[OperationContract, FaultContract(typeof(ServiceException))]
		void EndUpdateLicenses(Guid licensesUpdateId);

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		void UpdateLicenses(IDictionary<string, LicenseDto> licenses, Guid licensesUpdateId);

		/// <summary>
		/// startAfterKey and blockSize let callers fetch registrations block by block.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		IEnumerable<BankAccountRegistrationDto> GetBankAccountRegistrations(string startAfterKey, int blockSize);

		[OperationContract, FaultContract(typeof(ServiceException))]
		Guid BeginUpdateSharedInstallations();

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		void EndUpdateSharedInstallations(Guid updateId);

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		void UpdateSharedInstallations(IDictionary<string, SharedInstallationDto> sharedInstallations, Guid updateId);

		[OperationContract]
		[FaultContract(typeof(ServiceException))]
		BankStatementSummary GetMostRecentBankStatementSummary(string bankAccountNumber);
	}
}
