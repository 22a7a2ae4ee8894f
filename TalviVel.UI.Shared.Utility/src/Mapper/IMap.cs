namespace TalviVel.UI.Shared.Utility.Mapper
{
    /// <summary>A mapping definition: registers its custom member values on a configuration.</summary>
    public interface IMap<TFrom, TTo>
    {
        void BuildMap(IMapperConfiguration<TFrom, TTo> cfg);
    }
}
