/*
 * Direct debit batch adding a scheme and DirectDebitLine entries to BankOrder.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class DirectDebit : BankOrder
	{
		public DirectDebit()
		{
			// Only code-constructed instances get this empty list; DataContractSerializer skips
			// constructors, so a deserialized Lines comes from the message.
			Lines = new List<DirectDebitLine>();
		}

		[DataMember]
		public DirectDebitScheme Scheme { get; set; }

		[DataMember]
		public IEnumerable<DirectDebitLine> Lines { get; private set; }
	}
}
