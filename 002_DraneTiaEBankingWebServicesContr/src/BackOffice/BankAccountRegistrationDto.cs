/*
 * Back-office record of one bank account registration, returned in blocks by
 * GetBankAccountRegistrations; both data contract and binary serialization can carry it.
 */
using System;
using System.Runtime.Serialization;
using DraneTia.EBanking.WebServices.Contracts_2013_01.Registration;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice
{
	[Serializable]
	[DataContract(Namespace = ContractNamespaces.BackOffice)]
	public class BankAccountRegistrationDto
	{
		[DataMember]
		public Guid Id { get; set; }
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string BankId { get; set; }
		/// <summary>
		/// A plain string, not the Licensing.LicenseKey type with Code and AppId.
		/// </summary>
		[DataMember]
		public string LicenseKey { get; set; }
		[DataMember]
		public DateTime? StartDate { get; set; }
		[DataMember]
		public DateTime? EndDate { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public string ContactName { get; set; }
		[DataMember]
		public string Email { get; set; }
		/// <summary>
		/// Left unset, Status is Pending, the enum's zero value.
		/// </summary>
		[DataMember]
		public ActivationStatus Status { get; set; }
	}
}
