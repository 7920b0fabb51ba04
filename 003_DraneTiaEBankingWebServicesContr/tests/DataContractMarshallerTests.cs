/*
 * Exercises DataContractMarshaller in both directions between the test's own implementation
 * classes and the BankOrders contracts. The out variable's type picks the target each time. The
 * tests expect enums to be matched by member name, and OrderId to be unwrapped to a string and
 * rewrapped. Lists must fill lists or arrays, and structs must be filled. List calls must keep
 * item order and nulls and reject unusable arguments. A conversion registered on one marshaller
 * instance replaces property copying for its own type pair only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using DraneTia.EBanking.WebServices.Contracts_2013_01.BankOrders;
using Xunit;

namespace DraneTia.EBanking.WebServices.Contracts.Tests
{
    /// <summary>
    /// Declared in another order and with other numbers than BankOrderType, so only the names match.
    /// </summary>
    public enum OrderKind
    {
        International = 5,
        National = 9
    }

    /// <summary>
    /// A value type: built from the raw value, which it hands back through a non-public Value.
    /// </summary>
    public sealed class OrderId
    {
        public OrderId(string value)
        {
            // ValueTypeHelper.IsValueType searches for Value including non-public members, so this
            // internal property still makes OrderId a value type.
            Value = value;
        }

        internal string Value { get; private set; }
    }

    public class Payment
    {
        public OrderKind BankOrderType { get; set; }
        public OrderId BankOrderIdentifier { get; set; }
        public List<PaymentLine> Lines { get; set; }
    }

    public class PaymentLine
    {
        public decimal Amount { get; set; }
        /// <summary>
        /// Only Amount and AccountNumber exist here, so the round trip can compare only those two.
        /// </summary>
        public string AccountNumber { get; set; }
    }

    public class PaymentWithLineArray
    {
        /// <summary>
        /// Same property name as the contract's Lines, but an array of another item type, to test
        /// list-to-array filling.
        /// </summary>
        public PaymentLine[] Lines { get; set; }
    }

    /// <summary>
    /// A struct used as a contract. LineAmount below has no attributes and serves as the
    /// implementation struct, so the tests cover struct targets in both directions.
    /// </summary>
    [DataContract]
    public struct LineTotal
    {
        [DataMember]
        public decimal Amount { get; set; }
    }

    public struct LineAmount
    {
        public decimal Amount { get; set; }
    }

    public class DataContractMarshallerTests
    {
        /// <summary>
        /// Returns a new payment on each call, so no test sees another's changes: one line, 12.5,
        /// account NL01.
        /// </summary>
        private static Payment NewPayment()
        {
            return new Payment
            {
                BankOrderType = OrderKind.International,
                BankOrderIdentifier = new OrderId( "P1" ),
                Lines = new List<PaymentLine> { new PaymentLine { Amount = 12.5m, AccountNumber = "NL01" } }
            };
        }

        [Fact]
        public void ImplementationToContract_AndBack_CopiesListsEnumsByNameAndValueTypes()
        {
            PaymentOrder contract;
            DataContractMarshaller.ImplementationToContract( NewPayment(), out contract );

            Assert.Equal( BankOrderType.International, contract.BankOrderType );
            // The OrderId wrapper must arrive as its raw string in the contract's string property.
            Assert.Equal( "P1", contract.BankOrderIdentifier );
            var line = Assert.Single( contract.Lines );
            Assert.Equal( 12.5m, line.Amount );
            Assert.Equal( "NL01", line.AccountNumber );

            Payment copy;
            DataContractMarshaller.ContractToImplementation( contract, out copy );

            Assert.Equal( OrderKind.International, copy.BankOrderType );
            Assert.Equal( "P1", copy.BankOrderIdentifier.Value );
            var copyLine = Assert.Single( copy.Lines );
            Assert.Equal( 12.5m, copyLine.Amount );
            Assert.Equal( "NL01", copyLine.AccountNumber );
        }

        [Fact]
        public void StructContractAndImplementation_AreFilled()
        {
            LineTotal total;
            // A PaymentLine is copied into a struct that shares only Amount with it. The out
            // parameter must come back filled.
            DataContractMarshaller.ImplementationToContract( NewPayment().Lines[0], out total );
            Assert.Equal( 12.5m, total.Amount );

            LineAmount amount;
            DataContractMarshaller.ContractToImplementation( total, out amount );
            Assert.Equal( 12.5m, amount.Amount );
        }

        [Fact]
        public void ListProperty_FillsAnArrayPropertyOfAnotherItemType()
        {
            PaymentOrder contract;
            DataContractMarshaller.ImplementationToContract( NewPayment(), out contract );

            PaymentWithLineArray copy;
            DataContractMarshaller.ContractToImplementation( contract, out copy );
            Assert.Equal( 12.5m, Assert.Single( copy.Lines ).Amount );
        }

        [Fact]
        public void ListCalls_ConvertItemsInOrderAndKeepNulls()
        {
            // The null in the middle checks that nulls stay in place and order is kept, giving 1,
            // null, 2.
            var lines = new List<PaymentLine> { new PaymentLine { Amount = 1m }, null, new PaymentLine { Amount = 2m } };

            var contracts = DataContractMarshaller.ImplementationToContractList<PaymentOrderLine>( lines ).ToList();
            Assert.Equal( new decimal?[] { 1m, null, 2m }, contracts.Select( c => c == null ? (decimal?)null : c.Amount ) );

            var copies = DataContractMarshaller.ContractToImplementationList<PaymentLine>( contracts );
            Assert.Equal( new decimal?[] { 1m, null, 2m }, copies.Select( c => c == null ? (decimal?)null : c.Amount ) );
        }

        [Fact]
        public void RegisteredConversion_ReplacesPropertyCopyForItsPairOnly()
        {
            var marshaller = DataContractMarshaller.Create();
            // The conversion is registered on this instance only, for the exact pair PaymentLine
            // to PaymentOrderLine.
            marshaller.RegisterConverion( typeof( PaymentLine ), typeof( PaymentOrderLine ),
                                          ( source, target ) => ( (PaymentOrderLine)target ).PaymentReference =
                                                                "converted " + ( (PaymentLine)source ).AccountNumber );
            var payment = NewPayment();

            PaymentOrder contract;
            marshaller.ImplementationToContract( payment, out contract );

            Assert.Equal( "P1", contract.BankOrderIdentifier );
            var line = Assert.Single( contract.Lines );
            Assert.Equal( "converted NL01", line.PaymentReference );
            // Amount stays 0 because the conversion replaces the property copy and sets only
            // PaymentReference. The outer Payment still copies by property, as "P1" shows.
            Assert.Equal( 0m, line.Amount );

            // Another marshaller starts with no conversions and copies by property.
            PaymentOrderLine plain;
            DataContractMarshaller.Create().ImplementationToContract( payment.Lines[0], out plain );
            Assert.Equal( 12.5m, plain.Amount );
        }

        public static IEnumerable<object[]> BadLists()
        {
            yield return new object[] { null, typeof( ArgumentNullException ) };
            yield return new object[] { new ArrayList { new PaymentLine() }, typeof( ArgumentException ) };
            // A string is an IEnumerable of char, yet both list calls must reject it. The
            // ArrayList is rejected for being non-generic, and null gets ArgumentNullException.
            yield return new object[] { "NL01", typeof( ArgumentException ) };
        }

        [Theory]
        [MemberData( nameof( BadLists ) )]
        public void ListCalls_RejectNullNonGenericAndStringArguments(IEnumerable list, Type exception)
        {
            Assert.Throws( exception, () => DataContractMarshaller.ImplementationToContractList<PaymentOrderLine>( list ) );
            Assert.Throws( exception, () => DataContractMarshaller.ContractToImplementationList<PaymentLine>( list ) );
        }
    }
}
