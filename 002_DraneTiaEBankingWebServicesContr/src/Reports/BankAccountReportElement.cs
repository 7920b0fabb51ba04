/*
 * Sealed report row combining an account, its company, license code and application, nullable
 * start and end dates, and the registration ActivationStatus.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using DraneTia.EBanking.WebServices.Contracts_2013_01.Registration;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Reports
{
	[DataContract(Namespace = ContractNamespaces.Reports)]
	public sealed class BankAccountReportElement
	{
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public string LicenseCode { get; set; }
		[DataMember]
		public string LicenseApplication { get; set; }
		[DataMember]
		public DateTime? StartDate { get; set; }
		[DataMember]
		public DateTime? EndDate { get; set; }
		/// <summary>
		/// Pending when unset, as the enum's zero value.
		/// </summary>
		[DataMember]
		public ActivationStatus Status { get; set; }
	}
}
