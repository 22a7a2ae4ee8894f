// Stand-in for EmitMapper's DefaultMapConfig and MemberDescriptor (the EmitMapper library is not
// served by the package registry).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using EmitMapper.MappingConfiguration.MappingOperations;
using EmitMapper.Utils;

namespace EmitMapper.MappingConfiguration
{
    /// <summary>
    /// Maps each public field or property of the destination from the source member whose name the
    /// member matcher pairs with it, when the source value can be assigned to it.
    /// </summary>
    public class DefaultMapConfig : IMappingConfigurator
    {
        private Func<string, string, bool> membersMatcher = (from, to) => from == to;

        /// <summary>Sets how a source member name (first) is paired with a destination one.</summary>
        public DefaultMapConfig MatchMembers(Func<string, string, bool> membersMatcher)
        {
            this.membersMatcher = membersMatcher;
            return this;
        }

        public virtual IMappingOperation[] GetMappingOperations(Type from, Type to)
        {
            var sources = ReflectionUtils.GetPublicFieldsAndProperties(from).Where(m => MemberDescriptor.CanRead(m)).ToList();
            var operations = new List<IMappingOperation>();
            foreach (var destination in ReflectionUtils.GetPublicFieldsAndProperties(to).Where(m => MemberDescriptor.CanWrite(m)))
            {
                var source = sources.FirstOrDefault(
                    s => this.membersMatcher(s.Name, destination.Name)
                        && MemberDescriptor.TypeOf(destination).IsAssignableFrom(MemberDescriptor.TypeOf(s)));
                if (source != null)
                {
                    operations.Add(
                        new ReadWriteSimple { Source = new MemberDescriptor(source), Destination = new MemberDescriptor(destination) });
                }
            }

            return this.FilterOperations(from, to, operations).ToArray();
        }

        /// <summary>Applies the configuration's filters to the operations; this one sets none.</summary>
        protected IEnumerable<IMappingOperation> FilterOperations(Type from, Type to, IEnumerable<IMappingOperation> operations)
        {
            return operations;
        }
    }

    /// <summary>A public field or property that is read or written.</summary>
    public class MemberDescriptor
    {
        private readonly MemberInfo member;

        public MemberDescriptor(MemberInfo member)
        {
            this.member = member;
        }

        internal static Type TypeOf(MemberInfo member)
        {
            return member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }

        internal static bool CanRead(MemberInfo member)
        {
            return member is FieldInfo || ((PropertyInfo)member).GetGetMethod() != null;
        }

        internal static bool CanWrite(MemberInfo member)
        {
            return member is FieldInfo field ? !field.IsInitOnly : ((PropertyInfo)member).GetSetMethod() != null;
        }

        internal object GetValue(object instance)
        {
            return this.member is FieldInfo field ? field.GetValue(instance) : ((PropertyInfo)this.member).GetValue(instance);
        }

        internal void SetValue(object instance, object value)
        {
            if (this.member is FieldInfo field)
            {
                field.SetValue(instance, value);
            }
            else
            {
                ((PropertyInfo)this.member).SetValue(instance, value);
            }
        }
    }
}
