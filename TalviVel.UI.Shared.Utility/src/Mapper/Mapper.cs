/*
 * Wraps an EmitMapper object mapper for one source and destination type pair. The constructor lets
 * an IMap register per-member delegates through ForMember, then builds a configuration that
 * matches same-named members ignoring case and adds those delegates.
 */
namespace TalviVel.UI.Shared.Utility.Mapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using EmitMapper;

    public class Mapper<TFrom, TTo> : IMapper<TFrom, TTo>, IMapperConfiguration<TFrom, TTo>
    {
        private readonly IDictionary<string, Func<TFrom, object>> propertyMappings;

        private readonly ObjectsMapper<TFrom, TTo> mapper;

        public Mapper(IMap<TFrom, TTo> map)
        {
            this.propertyMappings = new Dictionary<string, Func<TFrom, object>>();
            // The IMap registers its delegates here, before the configuration below is given the
            // dictionary.
            map.BuildMap(this);

            var config = new ExtDefaultMapConfig<TFrom, TTo>(this.propertyMappings);
            config.MatchMembers(
                (fromPropertyName, toPropertyName) =>
                string.Equals(fromPropertyName, toPropertyName, StringComparison.InvariantCultureIgnoreCase));
            this.mapper = ObjectMapperManager.DefaultInstance.GetMapper<TFrom, TTo>(config);
        }

        public IMapperConfiguration<TFrom, TTo> ForMember(
            Expression<Func<TTo, object>> dstMember,
            Func<TFrom, object> func)
        {
            var propInfo = ReflectionHelper.FindProperty(dstMember);
            // The first delegate registered for a destination name wins; later ones for that name
            // are ignored.
            if (!this.propertyMappings.ContainsKey(propInfo.Name))
            {
                this.propertyMappings.Add(propInfo.Name, func);
            }

            return this;
        }

        public TTo Map(TFrom instance)
        {
            return this.mapper.Map(instance);
        }

        public void Map(TFrom from, ref TTo to)
        {
            // Maps into the existing destination and stores the mapper's result back through the
            // ref parameter.
            to = this.mapper.Map(from, to);
        }
    }
}
