using System;
using System.Collections.Generic;

namespace DraneTia.EBanking.WebServices.Contracts
{
    /// <summary>
    /// Converts in both directions between DataContract types and implementation types. Null input
    /// gives the default value, and enums are matched by member name.
    /// </summary>
    public interface IDataContractMarshaller
    {
        /// <summary>
        /// Convert an instance fo implementaton type into an instance of contract type.
        /// </summary>
        /// <typeparam name="TImplementation">Type of an instance of implemetation class.</typeparam>
        /// <typeparam name="TContract">Type of an instance of Contract class.</typeparam>
        /// <param name="implementation">An instance of implementaion class to be converted.</param>
        /// <param name="contract">Instance of implementation class converted to contract.</param>
        void ImplementationToContract<TImplementation, TContract>(
            TImplementation implementation, out TContract contract);

        /// <summary>
        /// The argument must be non-null and implement IEnumerable&lt;T&gt;. Null items become null
        /// entries, and strings are rejected.
        /// </summary>
        IEnumerable<TContract> ImplementationToContractList<TContract>(System.Collections.IEnumerable implementations);

        /// <summary>
        /// Convert a contract instance into an instance of corresponding implementation type.
        /// <remarks>
        /// The implementation class should have a public default constructor so that an instance of the 
        /// implementation class can be initialized using the default constructor.
        /// </remarks>
        /// </summary>
        /// <typeparam name="TContract">type of a Contract class instance.</typeparam>
        /// <typeparam name="TImplementation">type of an implementation class instance.</typeparam>
        /// <param name="contract">an instance of contract class.</param>
        /// <returns>An instance of TImplementation type initialized with values from the contract object.
        /// </returns>
        void ContractToImplementation<TContract, TImplementation>(TContract contract, out TImplementation implementation);

        /// <summary>
        /// Returns a new List whose items are converted in source order. The argument must be
        /// non-null and implement IEnumerable&lt;T&gt;.
        /// </summary>
        List<TImplementation> ContractToImplementationList<TImplementation>(System.Collections.IEnumerable contracts);

        /// <summary>
        /// Registers a conversion that fills an already created target for the exact source and
        /// target types. A later registration for the same pair replaces the earlier one.
        /// </summary>
        void RegisterConverion(Type sourceType, Type targetType, Action<object, object> conversion);
    }
}
