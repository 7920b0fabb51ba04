/*
 * Direct debit line adding mandate details to BankOrderLine.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class DirectDebitLine : BankOrderLine
	{
		public DirectDebitLine()
		{
			// Gives code-built lines a contract object to fill; deserialization does not run this
			// constructor.
			Contract = new DirectDebitLineContract();
		}

		[DataMember]
		public DirectDebitLineContract Contract { get; private set; }
	}
}
