/*
 * Report data contract describing a bank account by number, bank id, holder name and address, with
 * the dates of its first and last statements.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Reports
{
	[DataContract(Namespace = ContractNamespaces.Reports)]
	public class UnknownBankAccount
	{
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string BankId { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Street { get; set; }
		[DataMember]
		public string PostalCode { get; set; }
		[DataMember]
		public string City { get; set; }
		/// <summary>
		/// Non-nullable, so an unset date serializes as default(DateTime).
		/// </summary>
		[DataMember]
		public DateTime FirstBankStatementDate { get; set; }
		[DataMember]
		public DateTime LastBankStatementDate { get; set; }
	}
}
