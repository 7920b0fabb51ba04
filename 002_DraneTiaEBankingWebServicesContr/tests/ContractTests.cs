/*
 * Checks the 2013_01 contracts the way WCF and DataContractSerializer see them. Each service
 * interface must load with its expected name and namespace, and every operation must declare a
 * ServiceException fault. Payment orders and direct debits must serialize under the BankOrders
 * namespace and round-trip unchanged. LicenseKey equality must hold for matching AppId and Code
 * pairs, including both null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml.Linq;
using DraneTia.EBanking.WebServices.Contracts_2013_01.BackOffice;
using DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders;
using DraneTia.EBanking.WebServices.Contracts_2013_01.BankStatements;
using DraneTia.EBanking.WebServices.Contracts_2013_01.Licensing;
using DraneTia.EBanking.WebServices.Contracts_2013_01.Registration;
using DraneTia.EBanking.WebServices.Contracts_2013_01.Reports;
using Xunit;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Tests
{
	public class ContractTests
	{
		[Theory]
		[InlineData(typeof(IBankOrderService), "BankOrderService", ContractNamespaces.BankOrders)]
		[InlineData(typeof(IBankStatementService), "BankStatementService", ContractNamespaces.BankStatements)]
		[InlineData(typeof(IRegistrationService), "RegistrationService", ContractNamespaces.Registration)]
		[InlineData(typeof(IBackOfficeService), "BackOfficeService", ContractNamespaces.BackOffice)]
		[InlineData(typeof(IReportService), "ReportService", ContractNamespaces.Reports)]
		[InlineData(typeof(ISharedInstallationService), "SharedInstallationService", ContractNamespaces.SharedInstallation)]
		public void ServiceContract_LoadsWithNameNamespaceAndFaultOnEveryOperation(Type service, string name, string ns)
		{
			// GetContract reflects over the interface's attributes and throws if the type is not a
			// valid service contract.
			var contract = ContractDescription.GetContract(service);

			Assert.Equal(name, contract.Name);
			Assert.Equal(ns, contract.Namespace);
			Assert.NotEmpty(contract.Operations);
			Assert.All(contract.Operations, operation =>
				Assert.Contains(operation.Faults, fault => fault.DetailType == typeof(ServiceException)));
		}

		public static IEnumerable<object[]> Orders()
		{
			// Lines is cast to List, so the test relies on the order creating a List of its line
			// type. Any other collection throws InvalidCastException.
			var payment = new PaymentOrder { BankOrderType = BankOrderType.International, BankOrderIdentifier = "P1" };
			((List<PaymentOrderLine>)payment.Lines).Add(new PaymentOrderLine { Amount = 12.34m, MutationDescription = "Rent" });
			yield return new object[] { payment };

			var debit = new DirectDebit { Scheme = DirectDebitScheme.BusinessToBusiness, BankOrderIdentifier = "D1" };
			var line = new DirectDebitLine { Amount = 5.5m, MutationDescription = "Fee" };
			// Contract is used without being assigned, so a new DirectDebitLine must already hold
			// one.
			line.Contract.MandateId = "M1";
			line.Contract.Sequence = DirectDebitSequence.LastInSequence;
			((List<DirectDebitLine>)debit.Lines).Add(line);
			yield return new object[] { debit };
		}

		[Theory]
		[MemberData(nameof(Orders))]
		public void BankOrder_RoundTripsWithLinesUnderBankOrdersNamespace(BankOrder order)
		{
			// The serializer is built for the runtime type, so the root element is named
			// PaymentOrder or DirectDebit rather than BankOrder.
			var serializer = new DataContractSerializer(order.GetType());
			string xml = Serialize(serializer, order);
			var root = XElement.Parse(xml);
			XNamespace ns = ContractNamespaces.BankOrders;

			Assert.Equal(ns + order.GetType().Name, root.Name);
			// Lines must be an element in the same namespace holding exactly the one line added.
			Assert.Single(root.Element(ns + "Lines").Elements());

			object copy;
			using (var reader = new StringReader(xml))
			using (var xmlReader = System.Xml.XmlReader.Create(reader))
				copy = serializer.ReadObject(xmlReader);

			// Serializing the copy again gives the same XML only when every member survived.
			Assert.IsType(order.GetType(), copy);
			Assert.Equal(xml, Serialize(serializer, copy));
		}

		[Theory]
		[InlineData("App", "Code", "App", "Code", true)]
		[InlineData(null, null, null, null, true)]
		[InlineData("App", "Code", "Other", "Code", false)]
		[InlineData("App", "Code", "App", "Other", false)]
		public void LicenseKey_IsEqualWhenAppIdAndCodeMatch(string appId, string code, string otherAppId, string otherCode, bool equal)
		{
			var key = new LicenseKey { AppId = appId, Code = code };
			var other = new LicenseKey { AppId = otherAppId, Code = otherCode };

			Assert.Equal(equal, key.Equals(other));
			// Hash codes are compared only for equal keys, because unequal keys may share a hash.
			if (equal)
				Assert.Equal(key.GetHashCode(), other.GetHashCode());
		}

		[Fact]
		public void LicenseKey_IsNotEqualToANonKey()
		{
			var key = new LicenseKey { AppId = "App", Code = "Code" };

			// Comparing with a string or with null must return false rather than throw.
			Assert.False(key.Equals("Code"));
			Assert.False(key.Equals(null));
		}

		private static string Serialize(DataContractSerializer serializer, object value)
		{
			using (var writer = new StringWriter())
			{
				// The inner using closes the XmlWriter, which flushes it into the StringWriter
				// before ToString reads the text.
				using (var xmlWriter = System.Xml.XmlWriter.Create(writer))
					serializer.WriteObject(xmlWriter, value);
				return writer.ToString();
			}
		}
	}
}
