/*
 * Serializable row of the active bank accounts report; StartDate is nullable, so a row may lack
 * it, and [Serializable] also allows binary serialization.
 */
using System;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Reports
{
	[Serializable]
	[DataContract(Namespace = ContractNamespaces.Reports)]
	public class ActiveBankAccountsReportElement
	{
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public string BankDescription { get; set; }
		[DataMember]
		public DateTime? StartDate { get; set; }
	}
}
