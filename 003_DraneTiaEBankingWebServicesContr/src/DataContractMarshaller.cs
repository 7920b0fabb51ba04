/*
 * Copies data between implementation objects and types marked [DataContract] by reflection, in
 * either direction. The static facade forwards every call to one shared
 * DataContractMarshallerImpl, built when the class is first used. For a single object, the
 * implementation creates the target and then does one of two things. It runs a conversion
 * registered for the exact source and target type pair, or it copies each [DataMember] property of
 * the contract type to or from the property of the same name on the other type. Every copied value
 * passes through ConvertToTargetType, which recurses into nested contracts, generic enumerables
 * and value-type wrappers, so a whole object graph is converted top-down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using DraneTia.Data.ValueTypes;

namespace DraneTia.EBanking.WebServices.Contracts
{
    /// <summary>
    /// Data contract Marshaller.
    /// </summary>
    public static class DataContractMarshaller
    {
        /// <summary>
        /// Built once by the type initializer and shared by all static calls, so they all use the
        /// same conversion registry; the facade itself offers no way to register conversions on it.
        /// </summary>
        private static IDataContractMarshaller _impl = Create();

        /// <summary>
        /// Each call returns a new instance with its own empty registry; conversions registered on
        /// it do not affect the shared instance behind the static methods.
        /// </summary>
        public static IDataContractMarshaller Create()
        {
            return new DataContractMarshallerImpl();
        }

        /// <summary>
        /// Convert an instance fo implementaton type into an instance of contract type.
        /// </summary>
        /// <typeparam name="TImplementation">Type of an instance of implemetation class.</typeparam>
        /// <typeparam name="TContract">Type of an instance of Contract class.</typeparam>
        /// <param name="implementation">An instance of implementaion class to be converted.</param>
        /// <param name="contract">Instance of implementation class converted to contract.</param>
        public static void ImplementationToContract<TImplementation, TContract>(
            TImplementation implementation, out TContract contract)
        {
            _impl.ImplementationToContract(implementation, out contract);
        }

        public static IEnumerable<TContract> ImplementationToContractList<TContract>(IEnumerable implementations)
        {
            return _impl.ImplementationToContractList<TContract>(implementations);
        }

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
        public static void ContractToImplementation<TContract, TImplementation>(
            TContract contract, out TImplementation implementation)
        {
            _impl.ContractToImplementation(contract, out implementation);
        }

        public static List<TImplementation> ContractToImplementationList<TImplementation>(IEnumerable contracts)
        {
            return _impl.ContractToImplementationList<TImplementation>(contracts);
        }
    }

    internal sealed class DataContractMarshallerImpl : IDataContractMarshaller
    {
        internal DataContractMarshallerImpl()
        {
            // Registered conversions keyed by the exact (source type, target type) pair; filled
            // only through RegisterConverion.
            _conversions = new Dictionary<MapType, Action<object, object>>();
        }

        public void ImplementationToContract<TImplementation, TContract>(
            TImplementation implementation, out TContract contract)
        {
            // Only a reference or nullable implementation can be null, and it yields a null or
            // default contract without creating anything.
            if( implementation == null )
            {
                contract = default(TContract);
                return;
            }

            // Enums map by member name: the implementation value's ToString name is parsed as a
            // member of TContract, so TContract must be an enum with a matching name or Enum.Parse
            // throws.
            if( typeof( TImplementation ).IsEnum )
            {
                contract = (TContract)Enum.Parse( typeof( TContract ), implementation.ToString() );
                return;
            }

            // Passing true allows a non-public parameterless constructor, but a constructor with
            // no parameters must still exist. The object is filled before the cast, so a struct
            // contract is filled in its box and not in a copy.
            object target = Activator.CreateInstance( typeof( TContract ), true );
            // Passes the static type TImplementation, not the runtime type, so a registered
            // conversion must be keyed on the declared generic argument.
            ImplementationToContract( implementation, typeof( TImplementation ), target, typeof( TContract ) );
            contract = (TContract)target;
        }

        public IEnumerable<TContract> ImplementationToContractList<TContract>(IEnumerable implementations)
        {
            if( implementations == null )
                throw new ArgumentNullException( "implementations" );

            Type sourceInterface;
            // Strings are rejected here even though they enumerate chars; the located
            // IEnumerable<T> interface supplies the source item type.
            if( !IsGenericEnumerable( implementations.GetType(), out sourceInterface ) )
                throw new ArgumentException( string.Format(
                    CultureInfo.CurrentCulture, "{0} is not a generic enumerable.", implementations.GetType() ) );

            // The target type is IEnumerable<TContract>, which CreateGenericList turns into
            // List<TContract>, so the result is a fully built list, not a lazy sequence. For
            // example, a HashSet<Order> becomes a List<OrderContract> with one marshalled item per
            // element.
            return (IEnumerable<TContract>)ConvertToEnumerable( implementations, sourceInterface,
                                                                typeof( IEnumerable<TContract> ) );
        }

        public void ContractToImplementation<TContract, TImplementation>(TContract contract, out TImplementation implementation)
        {
            if( contract == null )
            {
                implementation = default(TImplementation);
                return;
            }

            if( typeof( TContract ).IsEnum )
            {
                implementation = (TImplementation)Enum.Parse( typeof( TImplementation ), contract.ToString() );
                return;
            }

            // Same creation rule as in ImplementationToContract: a parameterless constructor is
            // required, and it may be non-public.
            object target = Activator.CreateInstance( typeof( TImplementation ), true );
            ContractToImplementation( contract, typeof( TContract ), target, typeof( TImplementation ) );
            implementation = (TImplementation)target;
        }

        public List<TImplementation> ContractToImplementationList<TImplementation>(IEnumerable contracts)
        {
            if( contracts == null )
                throw new ArgumentNullException( "contracts" );

            Type sourceInterface;
            if( !IsGenericEnumerable( contracts.GetType(), out sourceInterface ) )
                throw new ArgumentException( string.Format(
                    CultureInfo.CurrentCulture, "{0} is not a generic enumerable.", contracts.GetType() ) );

            // The cast holds because an IEnumerable<T> target always produces a List<T> in
            // CreateGenericList.
            return (List<TImplementation>)ConvertToEnumerable( contracts, sourceInterface,
                                                               typeof( IEnumerable<TImplementation> ) );
        }

        public void RegisterConverion(Type sourceType, Type targetType, Action<object, object> conversion)
        {
            if( sourceType == null )
                throw new ArgumentNullException( "sourceType" );

            if( targetType == null )
                throw new ArgumentNullException( "targetType" );

            if( conversion == null )
                throw new ArgumentNullException( "conversion" );

            // The indexer replaces any conversion already registered for the same pair instead of
            // throwing. The action receives the source and an already constructed target, and must
            // fill that target in place.
            _conversions[new MapType( sourceType, targetType )] = conversion;
        }

        private bool TryGetExplicitConversion(Type sourceType, Type targetType, out Action<object, object> conversion)
        {
            return _conversions.TryGetValue( new MapType( sourceType, targetType ), out conversion );
        }

        /// <summary>
        /// Matching is exact: a conversion registered for a base type or interface is not used for
        /// a derived source or target type.
        /// </summary>
        private bool TryExplicitConvert(object source, Type sourceType, object target, Type targetType)
        {
            Action<object, object> conversion;
            if( TryGetExplicitConversion( sourceType, targetType, out conversion ) )
            {
                conversion( source, target );
                return true;
            }

            return false;
        }

        private void ContractToImplementation(object contract, Type contractType, object implementation,
                                              Type implementationType)
        {
            // A registered conversion replaces property copying entirely for this pair; no
            // [DataMember] properties are copied after it runs.
            if( TryExplicitConvert( contract, contractType, implementation, implementationType ) )
                return;

            var mappings = GetPropertyMappingToImplementation( contractType, implementationType );
            foreach( PropertyMapping property in mappings )
            {
                AssignValue( property, contract, implementation );
            }
        }

        private void ImplementationToContract(object implementation, Type implementationType, object contract,
                                              Type contractType)
        {
            if( TryExplicitConvert( implementation, implementationType, contract, contractType ) )
                return;

            var mappings = GetPropertyMappingToContract( implementationType, contractType );
            foreach( var property in mappings )
            {
                AssignValue( property, implementation, contract );
            }
        }

        /// <summary>
        /// The [DataMember] attributes are always read from the contract type in both directions;
        /// implementation properties need no attributes and are matched only by exact,
        /// case-sensitive name.
        /// </summary>
        private static IEnumerable<PropertyMapping> GetPropertyMappingToContract(Type implementation, Type contract)
        {
            var propertyMappings = new List<PropertyMapping>();
            IEnumerable<PropertyInfo> contractProperties = GetDataMemberProperties( contract );
            foreach( PropertyInfo contractProperty in contractProperties )
            {
                var implementationProperty = implementation.GetProperty( contractProperty.Name,
                                                                         BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty );
                // A contract member with no same-named implementation property is silently left at
                // its default value.
                if( implementationProperty != null )
                {
                    propertyMappings.Add( new PropertyMapping()
                    {
                        Source = implementationProperty,
                        Target = contractProperty
                    } );
                }
            }

            return propertyMappings;
        }

        private static IEnumerable<PropertyMapping> GetPropertyMappingToImplementation(Type contract, Type target)
        {
            var propertyMappings = new List<PropertyMapping>();
            IEnumerable<PropertyInfo> dataContractProperties = GetDataMemberProperties( contract );
            foreach( PropertyInfo property in dataContractProperties )
            {
                // Non-public properties qualify, so implementation setters may be private or
                // internal.
                var targetProperty = target.GetProperty( property.Name,
                                                         BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetProperty );
                if( targetProperty != null )
                {
                    propertyMappings.Add( new PropertyMapping()
                    {
                        Source = property,
                        Target = targetProperty
                    } );
                }
            }

            return propertyMappings;
        }

        private static IEnumerable<PropertyInfo> GetDataMemberProperties(Type contract)
        {
            var dataContractProperties = new List<PropertyInfo>();
            IEnumerable<PropertyInfo> properties = contract.GetProperties( BindingFlags.Instance | BindingFlags.Public |
                                                                           BindingFlags.NonPublic );
            foreach( var property in properties )
            {
                // Properties without [DataMember] are ignored, even when both types have them.
                if( Attribute.IsDefined( property, typeof( DataMemberAttribute ) ) )
                {
                    dataContractProperties.Add( property );
                }
            }

            return dataContractProperties;
        }

        private void AssignValue<TSource, TTarget>(PropertyMapping property, TSource source, TTarget target)
        {
            // The getter is read as-is, and the value is then adapted to the target property's
            // declared type in SetValue.
            var value = GetValue( property.Source, source );
            SetValue( property.Target, target, value );
        }

        private static object GetValue(PropertyInfo property, object source)
        {
            return property.GetValue( source, null );
        }

        private void SetValue(PropertyInfo property, object target, object value)
        {
            value = ConvertToTargetType( value, property.PropertyType );
            property.SetValue( target, value, null );
        }

        /// <summary>
        /// The rules are tried in a fixed order, and the first that applies wins: null, direct
        /// assignability, enum by name, contract marshalling, generic enumerable, wrapping into a
        /// value type, unwrapping a value type, then Convert.ChangeType.
        /// </summary>
        private object ConvertToTargetType(object value, Type targetType)
        {
            if( value == null )
                return null;

            var valueType = value.GetType();
            if( targetType.IsAssignableFrom( valueType ) )
            {
                // The same reference is stored in the target, so reference-type values end up
                // shared between the source and target objects.
                return value;
            }

            if( targetType.IsEnum )
            {
                // Converts by name through ToString. For example, a source enum member Gold or the
                // string "Gold" becomes the target enum member Gold; a name missing from the
                // target enum throws ArgumentException.
                return Enum.Parse( targetType, value.ToString() );
            }

            // Runs before the enumerable check, so a [DataContract] type that also implements
            // IEnumerable<T> is marshalled property by property rather than item by item.
            var contractMarshalling = GetContractMarshallingDirection( valueType, targetType );
            if( contractMarshalling != ContractMarshalling.None )
            {
                return MarshalContract( value, valueType, targetType, contractMarshalling );
            }

            Type sourceEnumerable;
            if( IsGenericEnumerable( valueType, out sourceEnumerable ) )
            {
                return ConvertToEnumerable( value, sourceEnumerable, targetType );
            }

            if( ValueTypeHelper.IsValueType( targetType ) )
            {
                // Wraps the raw value by calling the target type's constructor with that single
                // argument; this fails if no such constructor accepts the value's type.
                return AssignValueType( value, targetType );
            }

            if( ValueTypeHelper.IsValueType( valueType ) )
            {
                // Reads the wrapper's non-public instance property named Value and restarts the
                // whole rule chain on it. For example, a wrapper holding a decimal can then be
                // assigned to a decimal property, because that value is directly assignable.
                var valueOfValueType = GetValueOfValueType( value );
                return ConvertToTargetType( valueOfValueType, targetType );
            }

            try
            {
                // Uses the current culture for IConvertible conversions; only InvalidCastException
                // is rewrapped, so FormatException and OverflowException pass through unchanged.
                return Convert.ChangeType( value, targetType );
            }
            catch( InvalidCastException )
            {
                throw new InvalidOperationException( string.Format( CultureInfo.CurrentCulture,
                                                                    "Cannot convert value of type {0} to type {1}.",
                                                                    valueType, targetType ) );
            }
        }

        private static object AssignValueType(object value, Type targetType)
        {
            return Activator.CreateInstance( targetType, new object[] { value } );
        }

        private static object GetValueOfValueType(object value)
        {
            var valueProperty = value.GetType().GetProperty( "Value",
                                                             BindingFlags.NonPublic | BindingFlags.Instance );
            return valueProperty.GetValue( value, null );
        }

        private static bool IsGenericEnumerable(Type valueType, out Type enumerableInterface)
        {
            if( valueType == typeof( string ) )
            {
                enumerableInterface = null;
                return false;
            }

            if( IsEnumerableInterface( valueType ) )
            {
                enumerableInterface = valueType;
                return true;
            }

            var types = valueType.GetInterfaces();
            // For a type that implements IEnumerable<T> for more than one T, whichever interface
            // GetInterfaces lists first is used.
            enumerableInterface = types.FirstOrDefault( i => IsEnumerableInterface( i ) );
            return enumerableInterface != null;
        }

        private static bool IsEnumerableInterface(Type type)
        {
            // The name is checked first so that GetGenericTypeDefinition is never called on a
            // non-generic type, where it would throw.
            return type.Name == "IEnumerable`1" &&
                   type.GetGenericTypeDefinition().Equals( typeof( IEnumerable<> ) );
        }

        private object ConvertToEnumerable(object value, Type sourceInterface, Type targetType)
        {
            var valueType = value.GetType();
            Type targetEnumerable;
            if( !IsGenericEnumerable( targetType, out targetEnumerable ) )
            {
                throw new InvalidOperationException(string.Format(
                    "Cannot convert type {0} to non generic enumerable type {1}.", valueType, targetType) );
            }
            var targetItemType = targetEnumerable.GetGenericArguments()[0];
            var sourceItemType = sourceInterface.GetGenericArguments()[0];
            // The direction is decided once from the declared item types, not per element. For
            // example, List<OrderImpl> to OrderContract[] gives ImplementationToContract because
            // OrderContract carries [DataContract].
            var marshalDirection = GetContractMarshallingDirection( sourceItemType, targetItemType );
            // An array target is filled as a List<T> and copied into an array at the end. Other
            // targets are assumed to be generic: a non-generic class that implements
            // IEnumerable<T> fails in GetGenericTypeDefinition.
            var targetContainer = CreateGenericList( targetType.IsArray ? typeof( List<> ) : targetType.GetGenericTypeDefinition(), targetItemType );
            foreach( var item in (IEnumerable)value )
            {
                object targetItem;
                if( item == null )
                {
                    // Null elements are kept as null entries, so the target has the same count and
                    // order as the source.
                    targetItem = null;
                }
                else if( marshalDirection != ContractMarshalling.None )
                {
                    targetItem = MarshalContract( item, sourceItemType, targetItemType, marshalDirection );
                }
                else
                {
                    // Items of non-contract types go through the full rule chain, so nested lists
                    // of lists are converted recursively.
                    targetItem = ConvertToTargetType( item, targetItemType );
                }

                targetContainer.Add( targetItem );
            }

            if( targetType.IsArray )
            {
                // Arrays are sized from the filled list's count, since the source count is not
                // known until enumeration ends.
                var array = Array.CreateInstance( targetItemType, targetContainer.Count );
                targetContainer.CopyTo( array, 0 );
                return array;
            }

            return targetContainer;
        }

        private object MarshalContract(object source, Type sourceType, Type targetType,
                                       ContractMarshalling direction)
        {
            if( direction == ContractMarshalling.None )
                return source;

            // Unlike the top-level methods, this passes no nonPublic flag, so nested contract and
            // implementation types need a public parameterless constructor.
            var target = Activator.CreateInstance( targetType );
            switch( direction )
            {
                case ContractMarshalling.ImplementationToContract:
                    ImplementationToContract( source, sourceType, target, targetType );
                    break;

                case ContractMarshalling.ContractToImplementation:
                    ContractToImplementation( source, sourceType, target, targetType );
                    break;

                default:
                    throw new ArgumentException( "Invalid marshalling direction." );
            }

            return target;
        }

        private static IList CreateGenericList(Type genericListType, Type targetItemType)
        {
            try
            {
                // The open interface definitions IEnumerable<>, IList<> and ICollection<> cannot
                // be instantiated, so they are replaced by List<>. A concrete definition such as
                // Collection<> is created directly.
                if( genericListType.IsAssignableFrom( typeof( IEnumerable<> ) ) ||
                    genericListType.IsAssignableFrom( typeof( IList<> ) ) ||
                    genericListType.IsAssignableFrom( typeof( ICollection<> ) ) )
                {
                    genericListType = typeof( List<> );
                }

                var destinationType = genericListType.MakeGenericType( targetItemType );
                // The created type must implement non-generic IList, because items are added
                // through it; otherwise the cast throws and is rewrapped below.
                return (IList)Activator.CreateInstance( destinationType );
            }
            catch( InvalidCastException )
            {
                throw new InvalidOperationException( string.Format( CultureInfo.CurrentCulture,
                                                                    "Type {0} is not convertable to List.",
                                                                    genericListType ) );
            }
        }

        private static ContractMarshalling GetContractMarshallingDirection(Type sourceType, Type targetType)
        {
            // The target is tested first, so when both types carry [DataContract] the direction is
            // ImplementationToContract.
            if( IsContractType( targetType ) )
                return ContractMarshalling.ImplementationToContract;

            if( IsContractType( sourceType ) )
                return ContractMarshalling.ContractToImplementation;

            return ContractMarshalling.None;
        }

        private static bool IsContractType(Type type)
        {
            return Attribute.IsDefined( type, typeof( DataContractAttribute ) );
        }

        private enum ContractMarshalling
        {
            None,
            ImplementationToContract,
            ContractToImplementation
        }

        private sealed class PropertyMapping
        {
            public PropertyInfo Source;
            public PropertyInfo Target;
        }

        /// <summary>
        /// Dictionary key for registered conversions: two Type references compared by identity.
        /// </summary>
        private struct MapType
        {
            public MapType(Type sourceType, Type targetType)
            {
                _sourceType = sourceType;
                _targetType = targetType;
            }

            public override int GetHashCode()
            {
                // XOR makes (A, B) and (B, A) hash alike; Equals still tells them apart because it
                // compares the fields in order.
                return _sourceType.GetHashCode() ^ _targetType.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                // The dictionary compares keys only with other boxed MapType keys, so this
                // unchecked cast only ever receives a MapType.
                MapType map = (MapType)obj;
                return _sourceType == map._sourceType && _targetType == map._targetType;
            }

            private Type _sourceType;
            private Type _targetType;
        }

        private Dictionary<MapType, Action<object, object>> _conversions;
    }
}
