/*
 * Back-office license record sent as values of the dictionary passed to UpdateLicenses: key,
 * description and company, an active flag, per-bank statement, payment and direct-debit permission
 * flags, version-correctness flags and the LicenseType bit set.
 */
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice
{
	[DataContract(Namespace = ContractNamespaces.BackOffice)]
	public class LicenseDto
	{
		[DataMember]
		public string LicenseKey { get; set; }
		[DataMember]
		public string LicenseDescription { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public bool LicenseActive { get; set; }
		[DataMember]
		public bool BankStatementRaboLicense { get; set; }
		[DataMember]
		public bool BankStatementAbnAmroLicense { get; set; }
		[DataMember]
		public bool BankStatementIngLicense { get; set; }
		[DataMember]
		public bool PaymentLicense { get; set; }
		[DataMember]
		public bool DirectDebitLicense { get; set; }
		[DataMember]
		public bool BankStatementVersionCorrect { get; set; }
		[DataMember]
		public bool FullBankStatementVersionCorrect { get; set; }
		[DataMember]
		public bool PaymentDebitVersionCorrect { get; set; }
		/// <summary>
		/// A [Flags] value, so test capabilities with HasFlag rather than equality; Windows, for
		/// example, also carries NeedsActivation.
		/// </summary>
		[DataMember]
		public LicenseType LicenseType { get; set; }
		[DataMember]
		public string SubscriptionNumber { get; set; }
	}
}
