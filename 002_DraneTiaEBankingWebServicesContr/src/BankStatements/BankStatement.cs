using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements
{
	/// <summary>
	/// The literal namespace equals ContractNamespaces.BankStatements; if one changes, the other
	/// must change to match.
	/// </summary>
	[DataContract(Namespace = "http://ebanking.dranetia.com/2013/01/bankaccounts")]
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
		/// No constructor fills Lines and the setter is private, so it is only set by
		/// deserialization and is null on a new instance.
		/// </summary>
		[DataMember]
		public IEnumerable<BankStatementLine> Lines { get; private set; }
		[DataMember]
		public DateTime StatementDate { get; set; }
		[DataMember]
		public string StatementCurrency { get; set; }
		/// <summary>
		/// EndBalance should equal StartBalance plus the sum of line amounts for the statement.
		/// </summary>
		[DataMember]
		public decimal EndBalance { get; set; }
		[DataMember]
		public decimal StartBalance { get; set; }
	}
}
