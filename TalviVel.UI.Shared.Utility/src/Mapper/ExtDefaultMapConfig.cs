/*
 * Extends the EmitMapper default configuration so that destination members named in a dictionary
 * take their values from delegates over the source object. Mapper fills the dictionary and passes
 * it in, and GetMappingOperations returns the default operations followed by one write per matched
 * member.
 */
namespace TalviVel.UI.Shared.Utility.Mapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EmitMapper;
    using EmitMapper.MappingConfiguration;
    using EmitMapper.MappingConfiguration.MappingOperations;
    using EmitMapper.Utils;

    internal class ExtDefaultMapConfig<TFrom, TTo> : DefaultMapConfig
    {
        /// <summary>
        /// Keyed by destination member name and held by reference, not copied, from the dictionary
        /// Mapper fills.
        /// </summary>
        private readonly IDictionary<string, Func<TFrom, object>> properties;

        public ExtDefaultMapConfig(IDictionary<string, Func<TFrom, object>> propertyMappings)
        {
            this.properties = propertyMappings;
        }

        public override IMappingOperation[] GetMappingOperations(Type @from, Type to)
        {
            var ops = new List<IMappingOperation>();
            ops.AddRange(base.GetMappingOperations(@from, to));
            // Only public fields and properties whose names are keys get a write operation, and
            // this lookup is case-sensitive, unlike the case-insensitive member matching Mapper
            // configures.
            ops.AddRange(
                FilterOperations(
                    @from,
                    to,
                    ReflectionUtils.GetPublicFieldsAndProperties(to)
                        .Where(f => this.properties.ContainsKey(f.Name))
                        .Select(
                            m =>
                            new DestWriteOperation
                                {
                                    Destination = new MemberDescriptor(m),
                                    Getter = new ValueGetter<object>(
                                        (value, state) =>
                                        ValueToWrite<object>.ReturnValue(
                                            this.properties[m.Name].Invoke((TFrom)value)))
                                })));
            return ops.ToArray();
        }
    }
}
