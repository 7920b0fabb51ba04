/*
 * One transaction on a BankStatement: amount and date, counterparty account and name, description,
 * and reference, type, batch and return codes, all as strings except amount and date.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements
{
	[DataContract(Namespace = ContractNamespaces.BankStatements)]
	public sealed class BankStatementLine
	{
		[DataMember]
		public decimal Amount { get; set; }
		[DataMember]
		public DateTime TransactionDate { get; set; }
		[DataMember]
		public string BankAccountNumber { get; set; }
		[DataMember]
		public string BankAccountName { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string TransactionReference { get; set; }
		[DataMember]
		public string TransactionType { get; set; }
		[DataMember]
		public string BatchId { get; set; }
		[DataMember]
		public string ReturnCode { get; set; }
	}
}
