/*
 * Key of one statement, listed by GetStatementIds and passed back to GetBankStatement: year,
 * reference number and account number.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements
{
	[DataContract(Namespace = ContractNamespaces.BankStatements)]
	public sealed class BankStatementIdentifier
	{
		[DataMember]
		public int Year { get; set; }
		[DataMember]
		public int ReferenceNumber { get; set; }
		[DataMember]
		public string AccountNumber { get; set; }
	}
}
