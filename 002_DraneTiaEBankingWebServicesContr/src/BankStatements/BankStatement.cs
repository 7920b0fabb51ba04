/*
 * Sealed statement returned by GetBankStatement: identifier, holder name and address, previous and
 * current statement dates, currency, start and end balances, and the lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements
{
	[DataContract(Namespace = ContractNamespaces.BankStatements)]
	public sealed class BankStatement
	{
		[DataMember]
		public BankStatementIdentifier BankStatementIdentifier { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Street { get; set; }
		[DataMember]
		public string ZipCode { get; set; }
		[DataMember]
		public string City { get; set; }
		[DataMember]
		public DateTime PreviousBankStatementDate { get; set; }
		/// <summary>
		/// No constructor assigns Lines and its setter is private, so it is null on instances built
		/// in code; only deserialization fills it.
		/// </summary>
		[DataMember]
		public IEnumerable<BankStatementLine> Lines { get; private set; }
		[DataMember]
		public DateTime StatementDate { get; set; }
		[DataMember]
		public string StatementCurrency { get; set; }
		[DataMember]
		public decimal EndBalance { get; set; }
		[DataMember]
		public decimal StartBalance { get; set; }
	}
}
