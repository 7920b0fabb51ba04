/*
 * Payment batch adding PaymentOrderLine entries to BankOrder.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class PaymentOrder : BankOrder
	{
		public PaymentOrder()
		{
			// Set only for code-constructed orders; deserialization bypasses constructors.
			Lines = new List<PaymentOrderLine>();
		}

		[DataMember]
		public IEnumerable<PaymentOrderLine> Lines { get; private set; }
	}
}
