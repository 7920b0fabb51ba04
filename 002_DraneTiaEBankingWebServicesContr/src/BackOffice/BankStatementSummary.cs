/*
 * Back-office data contract returned by GetMostRecentBankStatementSummary, giving an account, a
 * statement number and that statement's date.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice
{
	[DataContract(Namespace = ContractNamespaces.BackOffice)]
	public sealed class BankStatementSummary
	{
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public int StatementNumber { get; set; }
		[DataMember]
		public DateTime Date { get; set; }
	}
}
