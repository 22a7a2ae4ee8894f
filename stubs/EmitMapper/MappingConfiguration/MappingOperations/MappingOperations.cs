// Stand-in for EmitMapper's mapping operations (the EmitMapper library is not served by the
// package registry).
namespace EmitMapper.MappingConfiguration.MappingOperations
{
    /// <summary>One step of a mapping.</summary>
    public interface IMappingOperation
    {
    }

    /// <summary>Copies a source member to a destination member.</summary>
    public class ReadWriteSimple : IMappingOperation
    {
        public MemberDescriptor Source { get; set; }

        public MemberDescriptor Destination { get; set; }
    }

    /// <summary>Writes the value the getter computes from the source object to a destination member.</summary>
    public class DestWriteOperation : IMappingOperation
    {
        public MemberDescriptor Destination { get; set; }

        public ValueGetter<object> Getter { get; set; }
    }

    /// <summary>Computes a value from the source object.</summary>
    public delegate ValueToWrite<T> ValueGetter<T>(object value, object state);

    /// <summary>A value to write to a destination member.</summary>
    public struct ValueToWrite<T>
    {
        public T Value;

        public static ValueToWrite<T> ReturnValue(T value)
        {
            return new ValueToWrite<T> { Value = value };
        }
    }
}
