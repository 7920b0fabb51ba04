/*
 * Payment line; adds nothing to BankOrderLine but gives payments their own contract type.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public class PaymentOrderLine : BankOrderLine
	{
	}
}
