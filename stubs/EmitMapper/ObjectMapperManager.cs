// Stand-in for the EmitMapper library (ObjectMapperManager, ObjectsMapper, IMappingConfigurator),
// which the package registry does not serve: it maps by reflection instead of emitted code.
using System;

using EmitMapper.MappingConfiguration.MappingOperations;

namespace EmitMapper
{
    /// <summary>Supplies the operations that map one type to another.</summary>
    public interface IMappingConfigurator
    {
        IMappingOperation[] GetMappingOperations(Type from, Type to);
    }

    /// <summary>Hands out mappers built from a configuration.</summary>
    public class ObjectMapperManager
    {
        public static ObjectMapperManager DefaultInstance { get; } = new ObjectMapperManager();

        /// <summary>
        /// Builds a mapper from the configuration's operations. Nothing is cached, since two
        /// configurations for the same type pair may differ.
        /// </summary>
        public ObjectsMapper<TFrom, TTo> GetMapper<TFrom, TTo>(IMappingConfigurator mappingConfigurator)
        {
            return new ObjectsMapper<TFrom, TTo>(
                mappingConfigurator.GetMappingOperations(typeof(TFrom), typeof(TTo)));
        }
    }

    /// <summary>Maps a TFrom to a TTo by running the mapping operations in order.</summary>
    public class ObjectsMapper<TFrom, TTo>
    {
        private readonly IMappingOperation[] operations;

        internal ObjectsMapper(IMappingOperation[] operations)
        {
            this.operations = operations;
        }

        /// <summary>Maps <paramref name="from"/> to a new TTo.</summary>
        public TTo Map(TFrom from)
        {
            return this.Map(from, default(TTo));
        }

        /// <summary>
        /// Maps <paramref name="from"/> into <paramref name="to"/> (a new TTo when it is null) and
        /// returns the result; for a value type it is a changed copy.
        /// </summary>
        public TTo Map(TFrom from, TTo to)
        {
            object target = to == null ? Activator.CreateInstance(typeof(TTo)) : to;
            foreach (var operation in this.operations)
            {
                var readWrite = operation as ReadWriteSimple;
                if (readWrite != null)
                {
                    readWrite.Destination.SetValue(target, readWrite.Source.GetValue(from));
                    continue;
                }

                var destWrite = operation as DestWriteOperation;
                if (destWrite != null)
                {
                    destWrite.Destination.SetValue(target, destWrite.Getter(from, null).Value);
                }
            }

            return (TTo)target;
        }
    }
}
