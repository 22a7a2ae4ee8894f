namespace TalviVel.UI.Shared.Utility.Mapper
{
    using System;
    using System.Linq.Expressions;

    /// <summary>Registers custom values for destination members of a map.</summary>
    public interface IMapperConfiguration<TFrom, TTo>
    {
        /// <summary>
        /// Sets the destination member picked by <paramref name="dstMember"/> to the value
        /// <paramref name="func"/> computes from the source object.
        /// </summary>
        IMapperConfiguration<TFrom, TTo> ForMember(Expression<Func<TTo, object>> dstMember, Func<TFrom, object> func);
    }
}
