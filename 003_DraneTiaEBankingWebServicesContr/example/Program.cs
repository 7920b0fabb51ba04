// Example: marshals an implementation payment order of its own into the PaymentOrder data contract
// with DataContractMarshaller, then prints the contract's XML.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

using DraneTia.EBanking.WebServices.Contracts;
using DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders;

namespace MarshallerExample
{
    /// <summary>
    /// Matched to BankOrderType by member name, not by number.
    /// </summary>
    public enum OrderKind
    {
        /// <summary>
        /// The numbers deliberately differ from the contract's, so a copy by number would give the
        /// wrong kind.
        /// </summary>
        International = 5,
        National = 9
    }

    public class Payment
    {
        /// <summary>
        /// The property names match the contract members (BankOrderType, BankOrderIdentifier,
        /// Lines) that the marshaller tests pair by name.
        /// </summary>
        public OrderKind BankOrderType { get; set; }
        public string BankOrderIdentifier { get; set; }
        public DateTime ProcessingDate { get; set; }
        public List<PaymentLine> Lines { get; set; }
    }

    public class PaymentLine
    {
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string AccountNumber { get; set; }
        public string CounterpartyName { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            var payment = new Payment
            {
                BankOrderType = OrderKind.National,
                BankOrderIdentifier = "ORDER-1",
                ProcessingDate = new DateTime( 2013, 1, 31 ),
                Lines = new List<PaymentLine>
                {
                    new PaymentLine { Amount = 125.50m, CurrencyCode = "EUR", AccountNumber = "NL91ABNA0417164300", CounterpartyName = "Landlord" },
                    new PaymentLine { Amount = 19.95m, CurrencyCode = "EUR", AccountNumber = "NL20INGB0001234567", CounterpartyName = "Phone" }
                }
            };

            PaymentOrder contract;
            // The type of the out variable, PaymentOrder, chooses the contract the payment is
            // marshalled into.
            DataContractMarshaller.ImplementationToContract( payment, out contract );

            var serializer = new DataContractSerializer( typeof( PaymentOrder ) );
            // Indent only lays out the XML; the writer sends it straight to the console.
            using( var writer = XmlWriter.Create( Console.Out, new XmlWriterSettings { Indent = true } ) )
            {
                serializer.WriteObject( writer, contract );
            }
            // Disposing the writer flushes the XML, which does not end with a newline, so this
            // line ends the output.
            Console.WriteLine();
        }
    }
}
