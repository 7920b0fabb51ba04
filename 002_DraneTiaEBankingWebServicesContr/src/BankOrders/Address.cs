/*
 * Sealed postal address shared by Accountholder and each BankOrderLine counterparty; the country
 * is given as an ISO code string.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders
{
	[DataContract(Namespace = ContractNamespaces.BankOrders)]
	public sealed class Address
	{
		[DataMember]
		public string StreetAddress { get; set; }
		[DataMember]
		public string PostalCode { get; set; }
		[DataMember]
		public string City { get; set; }
		[DataMember]
		public string IsoCountryCode { get; set; }
	}
}
